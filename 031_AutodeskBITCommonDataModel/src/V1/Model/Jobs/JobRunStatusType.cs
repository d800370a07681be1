using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    /// <summary>
    /// Set of overall job statuses, which may not correspond
    /// exactly to the job item statuses.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum JobRunStatusType
    {
        /// <summary>
        /// Error is int.MinValue so it sorts below every status; the rest rise from Cancelled (0)
        /// to Success (50).
        /// </summary>
        [EnumMember(Value = "error")]
        Error = int.MinValue,

        /// <summary>
        /// Some job items succeeded. Some failed.
        /// </summary>
        [EnumMember(Value = "partiallyComplete")]
        [Description("Partially Complete")]
        PartiallyCompleted = -1,

        /// <summary>
        /// The job was explicitly cancelled by an API caller.
        /// </summary>
        [EnumMember(Value = "cancelled")]
        [Description("Cancelled")]
        Cancelled = 0,

        /// <summary>
        /// The job is scheduled and will execute at a later point.
        /// </summary>
        [EnumMember(Value = "scheduled")]
        [Description("Scheduled")]
        Scheduled = 10,

        /// <summary>
        /// Steps of ten leave room to add a status between two others without changing existing
        /// numbers.
        /// </summary>
        [EnumMember(Value = "queued")]
        [Description("Queued")]
        Queued = 20,

        /// <summary>
        /// The JSON value is "inProgress" with a capital P, unlike "inprogress" in
        /// JobRunItemStatusType.
        /// </summary>
        [EnumMember(Value = "inProgress")]
        [Description("In Progress")]
        InProgress = 30,

        [EnumMember(Value = "postProcessing")]
        [Description("PostProcessing")]
        PostProcessing = 40,

        /// <summary>
        /// Each job item was attempted. All were successful.
        /// </summary>
        [EnumMember(Value = "success")]
        [Description("Success")]
        Success = 50,
    }
}
