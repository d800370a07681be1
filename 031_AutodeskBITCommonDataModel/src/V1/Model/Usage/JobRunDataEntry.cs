/*
 * Flattens one job run into a row carrying its job, customer, user, source project, hub, region,
 * schedule and timing, plus a run duration derived from the actual start and end times.
 */
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage;

public class JobRunDataEntry
{
    public string JobRunId { get; set; } = string.Empty;
    public string JobId { get; set; } = string.Empty;
    public JobRunStatusType RunStatus { get; set; }
    public JobStatusType JobStatus { get; set; }
    public string JobName { get; set; } = string.Empty;
    public string CustomerId { get; set; } = string.Empty;
    public string CustomerName { get; set; } = string.Empty;
    public string UserId { get; set; } = string.Empty;
    public string Username { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string FirstName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;
    public int SourceRunFileCount { get; set; }
    public string SourceProjectId { get; set; } = string.Empty;
    public string SourceProjectName { get; set; } = string.Empty;
    public ProjectType SourceProjectType { get; set; }
    public string SourceHubId { get; set; } = string.Empty;
    public string SourceHubName { get; set; } = string.Empty;
    public HubType SourceHubType { get; set; }
    public string SourceRegion { get; set; } = string.Empty;
    public DateTime? RunCreatedDate { get; set; }
    public DateTime? RunUpdatedDate { get; set; }
    public DateTime? RunModifiedDate { get; set; }
    public JobScheduleType ScheduleType { get; set; }
    public DateTime? JobRunScheduledStartTime { get; set; }
    public DateTime? JobRunActualStartTime { get; set; }
    public DateTime? JobRunActualEndTime { get; set; }
    /// <summary>
    /// GetValueOrDefault turns a missing time into DateTime.MinValue, so a null or MinValue start
    /// or end gives null; otherwise the result is end minus start, e.g. start 10:00:00 and end
    /// 10:04:30 give 4 minutes 30 seconds, recomputed on each read.
    /// </summary>
    public TimeSpan? JobRunDuration => this.JobRunActualEndTime.GetValueOrDefault() == default || this.JobRunActualStartTime.GetValueOrDefault() == default ? null : this.JobRunActualEndTime.GetValueOrDefault() - this.JobRunActualStartTime.GetValueOrDefault();
}
