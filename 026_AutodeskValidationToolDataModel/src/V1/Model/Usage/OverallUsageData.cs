namespace Autodesk.ValidationTool.DataModel.V1.Model.Usage
{
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.BIT.Common.DataModel.V1.Model.Usage;

    /// <summary>
    /// The usage data class for overall usage.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    public class OverallUsageData : OverallUsageDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OverallUsageData"/> class.
        /// </summary>
        /// <param name="customerUsageDatas">The <see cref="CustomerUsageData"/> instances.</param>
        public OverallUsageData(IReadOnlyList<CustomerUsageData> customerUsageDatas) 
        : base(customerUsageDatas)
        {
            // A null list throws from ToList here unless the base constructor has already rejected
            // it. The copy keeps the list fixed after construction.
            this.CustomerUsageDatas = customerUsageDatas.ToList();
        }
        
        /// <summary>
        /// Gets the count of checks.
        /// </summary>
        public int CheckCount => this.CustomerUsageDatas.Sum(j => j.CheckCount);

        /// <summary>
        /// Gets the list of <see cref="CustomerUsageData"/> instances.
        /// </summary>
        public IReadOnlyList<CustomerUsageData> CustomerUsageDatas { get; }
    }
}
