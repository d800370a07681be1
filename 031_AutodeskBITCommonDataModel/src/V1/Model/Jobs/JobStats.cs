/*
 * Holds optional timings and byte counts for a job run. Every property is nullable and has a
 * public setter, so values can be filled in one by one.
 */
using System;
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    /// <summary>
    /// Marks the class and all its members as used implicitly, so JetBrains code inspections do not
    /// report them as unused.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class JobStats
    {
        /// <summary>
        /// The call new JobStats() binds to this constructor rather than the one below, because C#
        /// overload resolution prefers a match with no default arguments; every property starts as
        /// null.
        /// </summary>
        public JobStats()
        {
        }

        /// <summary>
        /// Every argument defaults to null, so callers can set any subset by name, such as
        /// timeQueued: t, and leave the rest null.
        /// </summary>
        public JobStats(DateTime? timeDownloadStarted = null,
                        DateTime? timeInstructionsEnded = null,
                        DateTime? timeInstructionsStarted = null,
                        DateTime? timeQueued = null,
                        DateTime? timeUploadEnded = null,
                        DateTime? timeFinished = null,
                        long? bytesDownloaded = null,
                        long? bytesUploaded = null)
        {
            TimeDownloadStarted = timeDownloadStarted;
            TimeInstructionsEnded = timeInstructionsEnded;
            TimeInstructionsStarted = timeInstructionsStarted;
            TimeQueued = timeQueued;
            TimeUploadEnded = timeUploadEnded;
            TimeFinished = timeFinished;
            BytesDownloaded = bytesDownloaded;
            BytesUploaded = bytesUploaded;
        }

        public DateTime? TimeDownloadStarted { get; set; }

        public DateTime? TimeInstructionsEnded { get; set; }

        public DateTime? TimeInstructionsStarted { get; set; }

        public DateTime? TimeQueued { get; set; }

        public DateTime? TimeUploadEnded { get; set; }

        public DateTime? TimeFinished { get; set; }

        public long? BytesDownloaded { get; set; }

        public long? BytesUploaded { get; set; }
    }
}
