/*
 * Middle level of the usage tree: one user's job entries, with run count and run time summed from
 * them on each read and in turn summed by the customer level.
 */
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage;

[PublicAPI]
public class UserUsageDataBase : IUsageDataBase
{
    /// <summary>
    /// The id and name checks run before the list check; an empty job list is accepted and gives
    /// zero totals.
    /// </summary>
    public UserUsageDataBase([NotNull] string userId, [NotNull] string username, [NotNull] IReadOnlyList<JobUsageDataBase> jobUsageDatas)
    {
        if (string.IsNullOrEmpty(userId)) throw new ArgumentException($"'{nameof(userId)}' cannot be null or empty.", nameof(userId));
        if (string.IsNullOrEmpty(username)) throw new ArgumentException($"'{nameof(username)}' cannot be null or empty.", nameof(username));

        this.UserId = userId;
        this.Username = username;
        this.JobUsageDatas = jobUsageDatas ?? throw new ArgumentNullException(nameof(jobUsageDatas));
    }

    public string UserId { get;  }
    public string Username { get; }
    public int JobRunCount => this.JobUsageDatas.Sum(j => j.JobRunCount);
    public UsageDataLevel Level => UsageDataLevel.User;
    public double RunTimeSeconds => this.JobUsageDatas.Sum(j => j.RunTimeSeconds);
    public virtual IReadOnlyList<JobUsageDataBase> JobUsageDatas { get; }
}
