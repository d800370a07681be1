using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    /// <summary>
    /// A job run item executes a single version of a job.
    /// They can be tried until they succeed. This enum
    /// represents the status of each job run.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum JobRunItemStatusType
    {
        /// <summary>
        /// The job is scheduled and hasn't yet begun to execute
        /// </summary>
        [EnumMember(Value = "pending")]
        [Display(Name = "Pending", Description = "The job has been scheduled but has not yet begun to execute.")]
        Pending,

        /// <summary>
        /// The job is executing
        /// </summary>
        [EnumMember(Value = "inprogress")]
        [Display(Name = "In Progress")]
        InProgress,

        /// <summary>
        /// The job was cancelled by the user.
        /// </summary>
        [EnumMember(Value = "cancelled")]
        [Display(Name = "Cancelled")]
        Cancelled,

        /// <summary>
        /// Deprecated
        /// </summary>
        [EnumMember(Value = "failedLimitDataSize")]
        [Display(Name = "Exceeded File Size Limit", Description = "The file is larger than the maximum permitted by Autodesk Design Automation.")]
        [Obsolete("Deprecated by Autodesk")]
        FailedLimitDataSize,

        /// <summary>
        /// We timed out waiting for the job to complete
        /// </summary>
        [EnumMember(Value = "failedLimitProcessingTime")]
        [Display(Name = "Timed Out", Description = "The job timed out. Please ensure that the file and its links are in the correct version.")]
        FailedLimitProcessingTime,

        /// <summary>
        /// We couldn't download the file we needed from Autodesk Docs (or hub like BIM 360/ACC)
        /// </summary>
        [EnumMember(Value = "failedDownload")]
        [Display(Name = "Download Failed", Description = "The file failed to load from BIM 360.")]
        FailedDownload,

        /// <summary>
        /// Platform couldn't handle our instructions. This usually means that
        /// we requested an command line interface for a version that isn't
        /// supported.
        /// </summary>
        [EnumMember(Value = "failedInstructions")]
        [Display(Name = "Instructions Failed", Description = Constants.InstructionsFailedDescription)]
        FailedInstructions,

        /// <summary>
        /// Couldn't upload the generated report
        /// </summary>
        [EnumMember(Value = "failedUpload")]
        [Display(Name = "Upload Failed", Description = "The report file failed to upload.")]
        FailedUpload,

        /// <summary>
        /// Couldn't upload a report or other optional file
        /// </summary>
        [EnumMember(Value = "failedUploadOptional")]
        [Display(Name = "Upload Failed (Optional)", Description = "An optional file failed to upload.")]
        FailedUploadOptional,
        
        /// <summary>
        /// The job completed successfully
        /// </summary>
        [EnumMember(Value = "success")]
        [Display(Name = "Success")]
        Success,

        /// <summary>
        /// A generic error. See the error message in the JobRunItem.
        /// </summary>
        [EnumMember(Value = "error")]
        [Display(Name = "Error", Description = "An internal error occurred.")]
        Error = -1
    }
}
