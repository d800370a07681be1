namespace Autodesk.ValidationTool.DataModel.V1.Model.Usage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.BIT.Common.DataModel.V1.Model.Usage;

    /// <summary>
    /// The usage data class for a customer..
    /// </summary>
    public class CustomerUsageData : CustomerUsageDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerUsageData"/> class.
        /// </summary>
        /// <param name="customerId">The customer id.</param>
        /// <param name="customerName">The customer name.</param>
        /// <param name="userUsageDatas">The list of <see cref="UserUsageData"/> instances.</param>
        public CustomerUsageData(string customerId, string customerName, IReadOnlyList<UserUsageData> userUsageDatas) 
        : base(customerId, customerName, userUsageDatas)
        {
            // Unlike the user and job usage classes, id and name must be non-empty. These checks
            // run after the base constructor, so the base sees the arguments first.
            if (string.IsNullOrEmpty(customerId))
            {
                throw new ArgumentException($"'{nameof(customerId)}' cannot be null or empty.", nameof(customerId));
            }
            if (string.IsNullOrEmpty(customerName))
            {
                throw new ArgumentException($"'{nameof(customerName)}' cannot be null or empty.", nameof(customerName));
            }
            if (userUsageDatas is null)
            {
                throw new ArgumentNullException(nameof(userUsageDatas));
            }

            // Copied into a new list, so later changes to the caller's list do not affect the
            // totals.
            this.UserUsageDatas = userUsageDatas.ToList();
        }

        /// <summary>
        /// Gets the count of checks for this customer.
        /// </summary>
        public int CheckCount => UserUsageDatas.Sum(j => j.CheckCount);

        /// <summary>
        /// Gets the list of user usage data.
        /// </summary>
        public IReadOnlyList<UserUsageData> UserUsageDatas { get; }
    }
}
