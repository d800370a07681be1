/*
 * Describes one source model processed in a job run, with its file identity, size and times, the
 * model's status and any error details, tied to the run record it came from.
 */
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage;

[PublicAPI]
public class JobDataEntry : IJobDataEntry<JobRunDataEntry>
{
    public string Id { get; set; } = string.Empty;
    public string SourceModelId { get; set; } = string.Empty;
    public string SourceFileNameWithExtension { get; set; } = string.Empty;
    public string SourceDirectoryId { get; set; } = string.Empty;
    public string SourceDirectoryName { get; set; } = string.Empty;
    /// <summary>
    /// The run record is the only required value; every string defaults to empty, and the error
    /// fields and dates default to null.
    /// </summary>
    public JobDataEntry(JobRunDataEntry jobRunDataEntry) => this.JobRunDataEntry = jobRunDataEntry ?? throw new ArgumentNullException(nameof(jobRunDataEntry));
    public virtual JobRunDataEntry JobRunDataEntry { get; }
    public JobRunItemStatusType ModelStatus { get; set; }
    public long SourceFileSize { get; set; }
    public DateTime? SourceFileModifiedTime { get; set; }
    public DateTime? CreatedDate { get; set; }
    public DateTime? UpdatedDate { get; set; }
    public DateTime? ModifiedDate { get; set; }
    public string? ErrorCode { get; set; }
    public string? ErrorMessage { get; set; }
    public string? DeveloperErrorMessage { get; set; }
    public string? FullErrorInfo { get; set; }
}
