/*
 * One model element listed under a check result, with category, family, type, name and value, each
 * paired with a flag saying whether it is present.
 */
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    public class ReportElementDataDto
    {
        public int Id { get; set; }
        public string FamilyName { get; set; }
        public string TypeName { get; set; }
        public string CategoryName { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public bool AllowShow { get; set; }
        public bool HasCategory { get; set; }
        public bool HasFamily { get; set; }
        public bool HasType { get; set; }
        public bool HasName { get; set; }
        /// <summary>
        /// Defaults to 1, so a row without an explicit count stands for a single element.
        /// </summary>
        public int ItemsCount { get; set; } = 1;
    }
}
