/*
 * Combines overall usage totals, the filter and request time behind them, and the job runs found,
 * on top of the pagination and done state; Union folds another summary into this one.
 */
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
using JetBrains.Annotations;
using Newtonsoft.Json;
using RD.Data.Common;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage;

[PublicAPI]
public class UsageSummaryBase : UsageBase
{
    private readonly List<JobRunBase> _jobRuns;

    /// <summary>
    /// The constructor attributes for both serializers route deserialization through this
    /// constructor, so its null checks run then too; the job runs are copied into a private list
    /// that Union can extend.
    /// </summary>
    [JsonConstructor, System.Text.Json.Serialization.JsonConstructor]
    public UsageSummaryBase([NotNull] OverallUsageDataBase data, [NotNull] UsageFilter filter, DateTime requestTime, [NotNull] IReadOnlyList<JobRunBase> jobRuns,
        [NotNull] Dictionary<string, PaginationData> paginationDataDictionary, [NotNull] Dictionary<string, bool> isDoneDictionary)
        : base(paginationDataDictionary, isDoneDictionary)
    {
        if (jobRuns == null) throw new ArgumentNullException(nameof(jobRuns));
        this.Data = data ?? throw new ArgumentNullException(nameof(data));
        this.Filter = filter ?? throw new ArgumentNullException(nameof(filter));
        RequestTime = requestTime;
        _jobRuns = jobRuns.ToList();
    }

    public virtual OverallUsageDataBase Data { get; }
    public virtual UsageFilter Filter { get; }
    public virtual DateTime RequestTime { get; }
    public IReadOnlyList<JobRunBase> JobRuns => _jobRuns;

    public virtual void Union(UsageSummaryBase other)
    {
        if (other == null) throw new ArgumentNullException(nameof(other));
        // This mutates the shared Data instance, while Filter and RequestTime keep this summary's
        // values.
        this.Data.Union(other.Data);
        _jobRuns.AddRange(other.JobRuns.Except(_jobRuns));
        // Existing keys win, e.g. done flags {a: false} merged with {a: true, b: true} give {a:
        // false, b: true}, so IsDone stays false.
        MergeDictionaries(this.PaginationDataDictionary, other.PaginationDataDictionary);
        MergeDictionaries(this.IsDoneDictionary, other.IsDoneDictionary);
    }

    private static void MergeDictionaries<TKey, TValue>(Dictionary<TKey, TValue> dictionary1, Dictionary<TKey, TValue> dictionary2)
    {
        var missingKeyValuePairs = dictionary2.Where(kvp => !dictionary1.ContainsKey(kvp.Key));
        foreach (KeyValuePair<TKey, TValue> kvp in missingKeyValuePairs)
            dictionary1.Add(kvp.Key, kvp.Value);
    }
}
