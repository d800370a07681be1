namespace Autodesk.ValidationTool.DataModel.V1.Model.Usage
{
    using System;
    using System.Collections.Generic;
    using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
    using Autodesk.BIT.Common.DataModel.V1.Model.Usage;
    using RD.Data.Common;

    /// <summary>
    /// Defines the class that represents the most basic usage summary data.
    /// </summary>
    public class UsageSummary : UsageSummaryBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UsageSummary"/> class.
        /// </summary>
        /// <param name="data">The usage summary data.</param>
        /// <param name="filter">The filters to apply.</param>
        /// <param name="requestTime">The request timestamp - used to display how long ago data was updated.</param>
        /// <param name="jobRuns">The job runs.</param>
        /// <param name="paginationDataDictionary">The pagination data dictionary.</param>
        /// <param name="isDoneDictionary">Whether or not the job is done dictionary.</param>
        public UsageSummary(
            OverallUsageData data, 
            UsageFilter filter,
            DateTime requestTime, 
            IReadOnlyList<JobRunBase> jobRuns,
            Dictionary<string, PaginationData> paginationDataDictionary,
            Dictionary<string, bool> isDoneDictionary) 
        : base(data, filter, requestTime, jobRuns, paginationDataDictionary, isDoneDictionary)
        {
            // This hides the base Data with the derived type. A null value throws here, even
            // though the base constructor has already received it.
            this.Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        /// <summary>
        /// Gets the data with total usage for different customers and users.
        /// </summary>
        public new OverallUsageData Data { get; }
    }
}
