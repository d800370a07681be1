namespace Autodesk.ValidationTool.DataModel.V1.Model.Usage
{
    using Autodesk.BIT.Common.DataModel.V1.Model;
    using Autodesk.BIT.Common.DataModel.V1.Model.Usage;

    /// <summary>
    /// The usage data class for a job.
    /// </summary>
    public class JobUsageData : JobUsageDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JobUsageData"/> class.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="jobName">The job name.</param>
        /// <param name="revitVersion">The job's revit version.</param>
        /// <param name="jobRunCount">The total count of job runs for this job.</param>
        /// <param name="checkCount">The total count of checks for this job.</param>
        /// <param name="runTimeSeconds">The total run time seconds for this job.</param>
        public JobUsageData(string jobId, string jobName, RevitVersion revitVersion, int jobRunCount, int checkCount, double runTimeSeconds) 
        : base(jobId, jobName, jobRunCount, runTimeSeconds)
        {
            // CheckCount is kept only here, because the base constructor takes no check count. It
            // is not checked, so negative values pass through into the user, customer and overall
            // sums.
            this.RevitVersion = revitVersion;
            this.CheckCount = checkCount;
        }

        /// <summary>
        /// The revit version of this job.
        /// </summary>
        public RevitVersion RevitVersion { get; }
        
        /// <summary>
        /// The total count of checks for this job.
        /// </summary>
        public int CheckCount { get; }
    }
}
