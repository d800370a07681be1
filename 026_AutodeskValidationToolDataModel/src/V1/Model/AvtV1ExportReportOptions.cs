namespace Autodesk.ValidationTool.DataModel.V1.Model
{
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.BIT.Common.DataModel.V1.Model.Files;
    using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
    using Autodesk.BIT.Common.DataModel.V2.Reports;
    using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
    using JetBrains.Annotations;

    /// <summary>
    /// The export report options for a AVT job.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class AvtV1ExportReportOptions : AvtV1ExportDestinationOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvtV1ExportReportOptions"/> class.
        /// </summary>
        public AvtV1ExportReportOptions()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AvtV1ExportReportOptions"/> class.
        /// </summary>
        /// <param name="excel">Indicates whether or not to export the report as an excel file.</param>
        /// <param name="html">Indicates whether or not to export the report as an html file.</param>
        /// <param name="offline">Indicates whether or not to export the report as a offline html file.</param>
        /// <param name="exportLists">Whether or not to enable lists export.</param>
        /// <param name="locationType">The destination type.</param>
        /// <param name="destinationNamingType">The file naming type.</param>
        /// <param name="locationProjectId">The destination folder ProjectId.</param>
        /// <param name="locationDirectoryId">The destination folder DirectoryId.</param>
        /// <param name="emailPreferences">The preferences for sending emails for this job.</param>
        /// <param name="combineReports">Indicates whether or not to combine report for hub, project or model.</param>
        /// <param name="combineExcel">Whether or not to combine excel files.</param>
        /// <param name="doNotZipHtml">Whether or not to zip the html files.</param>
        public AvtV1ExportReportOptions(
            bool excel, 
            bool html, 
            bool offline,
            bool exportLists,
            ExportReportLocationType locationType, 
            FileDestinationNamingType destinationNamingType,
            string locationProjectId, 
            string locationDirectoryId,
            EmailPreferences emailPreferences,
            bool combineReports = false,
            bool combineExcel = false,
            bool doNotZipHtml = false) 
        : base(locationType, destinationNamingType, locationProjectId, locationDirectoryId, emailPreferences)
        {
            // Only the three format flags and the three combine/zip options are stored here;
            // destination, naming and email settings go to the base constructor. The three
            // trailing options default to false, so callers written before them keep their earlier
            // behaviour.
            Excel = excel;
            Html = html;
            Offline = offline;
            ExportLists = exportLists;
            CombineReports = combineReports;
            CombineExcel = combineExcel;
            DoNotZipHtml = doNotZipHtml;
        }

        /// <summary>
        /// Indicates whether or not to combine report for hub, project or model.
        /// This is part of combine reports enhancement and enables user to choose
        /// either generating one report per hub, project/collection or per model.
        /// </summary>
        public bool CombineReports { get; set; }
        
        /// <summary>
        /// Indicates whether or not to combine excel files for a particular model.
        /// This is part of combine excels enhancement and enables user to choose
        /// either generating one excel file per workitem or per model.
        /// </summary>
        public bool CombineExcel { get; set; }

        /// <summary>
        /// Indicates whether or not to zip html.
        /// This is part of DoNotZipHtml enhancement and disables zip for 
        /// every job.
        /// </summary>
        public bool DoNotZipHtml { get; set; }

        /// <summary>
        /// Indicates whether or not to export the report as an excel file.
        /// </summary>
        public bool Excel { get; set; }

        /// <summary>
        /// Indicates whether or not to export the report as an html file.
        /// </summary>
        public bool Html { get; set; }

        /// <summary>
        /// Indicates whether or not to export the report as a offline html file.
        /// </summary>
        public bool Offline { get; set; }

        /// <summary>
        /// Whether or not to enable lists export.
        /// </summary>
        public bool ExportLists { get; set; }
        
        /// <summary>
        /// Get the list of export formats.
        /// </summary>
        /// <returns>List of export formats</returns>
        public IEnumerable<AvtExportFormat> GetExportFormats()
        {
            // Formats are yielded in a fixed order, Excel, then Html, then Offline, whatever order
            // the flags were set in. All flags false gives an empty sequence, not null.
            if (Excel)
            {
                // The sequence is lazy, so flags are read on each enumeration; changing a property
                // after calling this changes the next enumeration too.
                yield return AvtExportFormat.Excel;
            }
            
            if (Html)
            {
                yield return AvtExportFormat.Html;
            }

            // Offline is yielded on its own flag and does not require Html to be true.
            if (Offline)
            {
                yield return AvtExportFormat.Offline;
            }
        }

        /// <summary>
        /// Get the value indicating whether or not the specified export is present.
        /// </summary>
        /// <param name="exportFormat">The format of this export.</param>
        /// <returns>True if it has export format, otherwise false.</returns>
        public bool HasExportFormat(AvtExportFormat exportFormat) => GetExportFormats().Contains(exportFormat);
    }
}
