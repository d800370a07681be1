namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// One element (or group of elements) listed by a check.
    /// </summary>
    public class ReportElementData
    {
        public bool AllowShow { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public string FamilyName { get; set; }
        public string TypeName { get; set; }
        public string CategoryName { get; set; }
        public int ItemsCount { get; set; }
        public string Value { get; set; }
    }
}
