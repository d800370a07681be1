/*
 * Carries the customers, users, jobs and date range that a usage query is limited to.
 */
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage;

public class UsageFilter
{
    /// <summary>
    /// No argument is checked, so any list or date may come through as null.
    /// </summary>
    public UsageFilter(IReadOnlyList<CustomerInfo> customer, IReadOnlyList<UserBase> user, IReadOnlyList<JobBase> job, DateTime? startDate, DateTime? endDate)
    {
        this.Customer = customer;
        this.User = user;
        this.Job = job;
        this.StartDate = startDate;
        this.EndDate = endDate;
    }

    public virtual IReadOnlyList<CustomerInfo> Customer { get; }
    public virtual IReadOnlyList<UserBase> User { get; }
    public virtual IReadOnlyList<JobBase> Job { get; }
    public DateTime? StartDate { get; }
    public DateTime? EndDate { get; }
}
