/*
 * Top of the usage tree: it sums run counts and run times across customer entries and can absorb
 * another instance's customers when results are merged.
 */
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage;

[PublicAPI]
public class OverallUsageDataBase : IUsageDataBase
{
    public OverallUsageDataBase(IReadOnlyList<CustomerUsageDataBase> customerUsageDatas)
    {
        if (customerUsageDatas == null) throw new ArgumentNullException(nameof(customerUsageDatas));
        // The list is copied into a private list so that Union can append to it without changing
        // the caller's list.
        _customerUsageDatas = customerUsageDatas.ToList();
    }

    public int JobRunCount => this.CustomerUsageDatas.Sum(j => j.JobRunCount);
    public UsageDataLevel Level => UsageDataLevel.All;
    public double RunTimeSeconds => this.CustomerUsageDatas.Sum(j => j.RunTimeSeconds);
    private readonly List<CustomerUsageDataBase> _customerUsageDatas;

    public virtual IReadOnlyList<CustomerUsageDataBase> CustomerUsageDatas => _customerUsageDatas;

    public virtual void Union(OverallUsageDataBase overallUsageDataBase)
    {
        if (overallUsageDataBase == null) throw new ArgumentNullException(nameof(overallUsageDataBase));
        // Except uses default equality, which the shown customer class leaves as reference
        // equality, so only the same instances are skipped; it also drops repeats within the other
        // list. The totals reflect the merge on the next read.
        _customerUsageDatas.AddRange(overallUsageDataBase.CustomerUsageDatas.Except(_customerUsageDatas));
    }
}
