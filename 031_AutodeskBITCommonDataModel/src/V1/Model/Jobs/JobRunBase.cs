/*
 * Records one run of a job: its ids, owner, start time, status and the items it processed. The
 * constructor requires id and jobId to hold more than whitespace and replaces a null item list
 * with an empty list.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    public class JobRunBase
    {
        public JobRunBase(string id,
                          string jobId,
                          string customerId,
                          string userId,
                          DateTime startTime,
                          JobRunStatusType status,
                          IReadOnlyList<JobRunItemBase> jobRunItems = null)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentException($"Value cannot be null or whitespace.", nameof(id));
            }

            if (string.IsNullOrWhiteSpace(jobId))
            {
                throw new ArgumentException($"Value cannot be null or whitespace.", nameof(jobId));
            }

            Id = id;
            JobId = jobId;
            CustomerId = customerId;
            UserId = userId;
            StartTime = startTime;
            Status = status;
            // Because of this fallback JobRunItems is never null when it comes from this
            // constructor, though it is virtual and a subclass may return something else.
            JobRunItems = jobRunItems ?? new List<JobRunItemBase>();
        }

        public string Id { get; }

        public string JobId { get; }

        public string CustomerId { get; }

        public string UserId { get; }

        public DateTime StartTime { get; }

        public virtual IReadOnlyList<JobRunItemBase> JobRunItems { get; }

        public JobRunStatusType Status { get; }
    }
}
