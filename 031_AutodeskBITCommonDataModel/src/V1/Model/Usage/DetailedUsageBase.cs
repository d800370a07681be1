/*
 * Pairs a sequence of per-model job entries with the pagination and completion dictionaries held
 * by the base class.
 */
using JetBrains.Annotations;
using RD.Data.Common;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage;

[PublicAPI]
public class DetailedUsageBase : UsageBase
{
    public DetailedUsageBase([NotNull] IEnumerable<JobDataEntry> entries, [NotNull] Dictionary<string, PaginationData> paginationDataDictionary, [NotNull] Dictionary<string, bool> isDoneDictionary)
        : base(paginationDataDictionary, isDoneDictionary)
    {
        this.Entries = entries ?? throw new ArgumentNullException(nameof(entries));
    }

    /// <summary>
    /// The sequence is kept as passed, not copied, so a lazy query runs again on every enumeration.
    /// </summary>
    public virtual IEnumerable<JobDataEntry> Entries { get; }
}
