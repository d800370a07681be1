namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    /// <summary>
    /// One listed item of a check result; ItemsCount is how many elements it stands for (1 by
    /// default).
    /// </summary>
    public abstract class ElementData
    {
        public bool AllowShow { get; set; }
        public int ItemsCount { get; set; } = 1;
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A listed Revit element.
    /// </summary>
    public class ElementDataRevit : ElementData
    {
        public long ID { get; set; }
        public string FamilyName { get; set; }
        public string TypeName { get; set; }
        public string CategoryName { get; set; }

        public object Clone() => MemberwiseClone();
    }

    /// <summary>
    /// A listed object of a CAD file.
    /// </summary>
    public class ElementDataCad : ElementData
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string PropertySetName { get; set; }
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
        public string SoftwareObjectType { get; set; }
        public string ObjectType { get; set; }
        public string ObjectName { get; set; }
        public string ObjectHandle { get; set; }

        public ElementDataCad Clone() => (ElementDataCad)MemberwiseClone();
    }
}
