/*
 * Holds optional settings for an HTML export: an application name and image plus a set of label
 * strings. Every property is a nullable string with a public setter, so callers fill in only what
 * they need.
 */
namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    public class HtmlExportOptions
    {
        public string? AppName { get; set;}
        public string? AppImage { get; set;}
        /// <summary>
        /// Each Label property holds display text. The class sets no defaults, so any label left
        /// unset stays null for whatever reads it.
        /// </summary>
        public string? LabelTitle { get; set;}
        public string? LabelDate { get; set;}
        public string? LabelAuthor { get; set;}
        public string? LabelDescription { get; set;}
        public string? LabelCheckSummary { get; set;}
        public string? LabelReportDate { get; set;}
        public string? LabelRevitFilePath { get; set;}
        public string? LabelCheckSetFile { get; set;}
        public string? LabelCount { get; set; }
        public string? LabelResultTitle { get; set;}
        public string? LabelError { get; set;}
        public string? LabelCategory { get; set;}
        public string? LabelFamily { get; set;}
        public string? LabelType { get; set;}
        public string? LabelName { get; set;}
        public string? LabelId { get; set;}
        public string? LabelValue { get; set;}
        public string? LabelFileName { get; set;}
        public string? LabelFilePath { get; set;}
        public string? LabelPropertySetName { get; set;}
        public string? LabelPropertyName { get; set;}
        public string? LabelPropertyValue { get; set;}
        public string? LabelSoftwareObjectType { get; set;}
        public string? LabelObjectType { get; set;}
        public string? LabelObjectName { get; set;}
        public string? LabelObjectHandle { get; set;}
    }
}
