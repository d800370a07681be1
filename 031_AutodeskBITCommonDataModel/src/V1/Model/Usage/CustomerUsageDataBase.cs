/*
 * Represents one customer's usage as a node over its users' usage entries, exposing run count and
 * run time as sums recomputed from the user list on each read.
 */
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage;

[PublicAPI]
public class CustomerUsageDataBase : IUsageDataBase
{
    /// <summary>
    /// The string checks run before the list check, so an empty name throws before a null list
    /// does; an empty list is allowed and gives totals of zero.
    /// </summary>
    public CustomerUsageDataBase([NotNull] string customerId, [NotNull] string customerName, [NotNull] IReadOnlyList<UserUsageDataBase> userUsageDatas)
    {
        if (string.IsNullOrEmpty(customerId)) throw new ArgumentException($"'{nameof(customerId)}' cannot be null or empty.", nameof(customerId));
        if (string.IsNullOrEmpty(customerName)) throw new ArgumentException($"'{nameof(customerName)}' cannot be null or empty.", nameof(customerName));

        this.CustomerId = customerId;
        this.CustomerName = customerName;
        this.UserUsageDatas = userUsageDatas ?? throw new ArgumentNullException(nameof(userUsageDatas));
    }

    public string CustomerId { get; }
    public string CustomerName { get; }
    public int JobRunCount => this.UserUsageDatas.Sum(j => j.JobRunCount);
    public UsageDataLevel Level => UsageDataLevel.Customer;
    public double RunTimeSeconds => this.UserUsageDatas.Sum(j => j.RunTimeSeconds);
    public virtual IReadOnlyList<UserUsageDataBase> UserUsageDatas { get; }
}
