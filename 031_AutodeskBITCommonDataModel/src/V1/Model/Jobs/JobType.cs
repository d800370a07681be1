namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    /// <summary>
    /// The job type indicates how we should process its work items.
    /// For example, BIT Assistant and Replicator use the "Standard"
    /// job type, which means that the API server does the processing.
    /// However, we also have job types that use the Design Automation API
    /// to process their work items.
    /// </summary>
    public enum JobType
    {
        /// <summary>
        /// Worker processes a single work item.
        /// In this case, the API server is responsible for doing the processing.
        /// </summary>
        Standard = 0,

        /// <summary>
        /// Lambda function processes a single work item.
        /// In this case, we use the Design Automation API to perform the work.
        /// </summary>
        DesignAutomation = 1
    }
}
