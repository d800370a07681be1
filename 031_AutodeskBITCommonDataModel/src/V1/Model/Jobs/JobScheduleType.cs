namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    /// <summary>
    /// The schedule type indicates when the job should be executed.
    /// </summary>
    public enum JobScheduleType
    {
        /// <summary>
        /// Not yet determined
        /// </summary>
        None = 0,

        /// <summary>
        /// Execute right now
        /// </summary>
        OnceNow = 1,

        /// <summary>
        /// Execute only once; at a point in the future (AWS)
        /// </summary>
        OnceLater = 2,

        /// <summary>
        /// Execute on a schedule (like cron on AWS)
        /// </summary>
        Recurring = 3,

        /// <summary>
        /// Whenever a file is updated (default is published), execute the job
        /// </summary>
        OnPublish = 4,
    }
}
