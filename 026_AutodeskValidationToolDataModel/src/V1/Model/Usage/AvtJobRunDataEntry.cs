namespace Autodesk.ValidationTool.DataModel.V1.Model.Usage
{
    using Autodesk.BIT.Common.DataModel.V1.Model;
    using Autodesk.BIT.Common.DataModel.V1.Model.Usage;

    /// <summary>
    /// The job run data entry from usage request.
    /// </summary>
    public class AvtJobRunDataEntry : JobRunDataEntry
    {
        /// <summary>
        /// Gets or sets the check set name.
        /// </summary>
        public string CheckSetName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the check set id.
        /// </summary>
        public string CheckSetId { get; set; }

        /// <summary>
        /// Gets or sets the check set uri.
        /// </summary>
        public string CheckSetUri { get; set; }
        
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }
        
        /// <summary>
        /// Gets or sets the Revit version used to run the job.
        /// </summary>
        public RevitVersion JobRevitVersion { get; set; }
    }
}
