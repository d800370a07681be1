namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    /// <summary>
    /// Each BIT job can export a report of their job. This enum
    /// defines where the output report should be placed.
    /// For example, the output report can be placed in the same
    /// location as the generated model.
    /// </summary>
    public enum ExportReportLocationType
    {
        /// <summary>
        /// No report generated -- should not publish an empty report.
        /// </summary>
        None,

        /// <summary>
        /// Export to the same folder as the objModel.
        /// </summary>
        ModelDirectory,

        /// <summary>
        /// Export within a subdirectory of the objModel.
        /// </summary>
        ModelSubdirectory,

        /// <summary>
        /// Export to another directory (using hub and project ids)
        /// </summary>
        OtherDirectory,
    }
}
