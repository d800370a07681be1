namespace Autodesk.ValidationTool.DataModel.V1.Model.Usage
{
    using System.Collections.Generic;
    using Autodesk.BIT.Common.DataModel.V1.Model.Usage;
    using RD.Data.Common;

    /// <summary>
    /// The usage data class with job entries.
    /// </summary>
    public class DetailedUsage : DetailedUsageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DetailedUsage"/> class.
        /// </summary>
        /// <param name="entries">The job data entries.</param>
        /// <param name="paginationDataDictionary">The dictionary of job types with pagination data.</param>
        /// <param name="isDoneDictionary">The dictionary of job types indicating whether or not they are done.</param>
        public DetailedUsage(
            IEnumerable<AvtJobDataEntry> entries,
            Dictionary<string, PaginationData> paginationDataDictionary,
            Dictionary<string, bool> isDoneDictionary) 
        : base(entries, paginationDataDictionary, isDoneDictionary)
        {
            // This hides the base Entries with the derived element type. The sequence is kept as
            // given, not copied, so a lazy query passed in is evaluated again on each enumeration.
            this.Entries = entries;
        }

        /// <summary>
        /// Gets the job entries with usage data.
        /// </summary>
        public new IEnumerable<AvtJobDataEntry> Entries { get; }
    }
}
