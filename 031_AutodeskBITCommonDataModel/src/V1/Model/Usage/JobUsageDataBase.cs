/*
 * Leaf of the usage tree: one job's run count and run time, stored as given and summed upward by
 * the user level.
 */
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage;

[PublicAPI]
public class JobUsageDataBase : IUsageDataBase
{
    /// <summary>
    /// Only the id and name are checked; the counts and seconds are taken without range checks.
    /// </summary>
    public JobUsageDataBase([NotNull] string jobId, [NotNull] string jobName, int jobRunCount, double runTimeSeconds)
    {
        if (string.IsNullOrEmpty(jobId)) throw new ArgumentException($"'{nameof(jobId)}' cannot be null or empty.", nameof(jobId));
        if (string.IsNullOrEmpty(jobName)) throw new ArgumentException($"'{nameof(jobName)}' cannot be null or empty.", nameof(jobName));

        this.JobId = jobId;
        this.JobName = jobName;
        this.JobRunCount = jobRunCount;
        this.RunTimeSeconds = runTimeSeconds;
    }

    public string JobId { get; }
    public string JobName { get; }
    public int JobRunCount { get; }
    public UsageDataLevel Level => UsageDataLevel.Job;
    public double RunTimeSeconds { get; }
}
