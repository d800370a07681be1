/*
 * Holds a job's identity, owner, location, the models and directories it covers, its schedule,
 * last and next run, status and type. All properties are read-only, so the constructor is the only
 * place where values are checked. The ids are checked first, then the two lists; schedule, lastRun
 * and nextRun are stored without any check and may be null.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    public class JobBase
    {
        public JobBase(string id,
                       string name,
                       string userId,
                       string customerId,
                       string hubId,
                       string projectId,
                       IReadOnlyList<JobFile> models,
                       IReadOnlyList<JobDirectory> directories,
                       JobScheduleType scheduleType,
                       Schedule schedule,
                       JobRunBase lastRun,
                       JobRunBase nextRun,
                       JobStatusType status,
                       JobType jobType)
        {
            // id, name and userId use IsNullOrWhiteSpace, so " " is rejected for them.
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentException($"Value cannot be null or whitespace.", nameof(id));
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException($"Value cannot be null or whitespace.", nameof(name));
            }

            if (string.IsNullOrWhiteSpace(userId))
            {
                throw new ArgumentException($"Value cannot be null or whitespace.", nameof(userId));
            }

            // customerId, hubId and projectId use only IsNullOrEmpty, so a whitespace-only value
            // such as " " passes these checks.
            if (string.IsNullOrEmpty(customerId))
            {
                throw new ArgumentException("'customerId' cannot be null or empty.", nameof(customerId));
            }

            if (string.IsNullOrEmpty(hubId))
            {
                throw new ArgumentException("'hubId' cannot be null or empty.", nameof(hubId));
            }

            if (string.IsNullOrEmpty(projectId))
            {
                throw new ArgumentException("'projectId' cannot be null or empty.", nameof(projectId));
            }

            Id = id;
            Name = name;
            UserId = userId;
            CustomerId = customerId;
            HubId = hubId;
            ProjectId = projectId;
            // Null lists throw only after every string check has passed, so a job with an empty id
            // and null models reports the id.
            Models = models ?? throw new ArgumentNullException(nameof(models));
            Directories = directories ?? throw new ArgumentNullException(nameof(directories));
            ScheduleType = scheduleType;
            Schedule = schedule;
            LastRun = lastRun;
            NextRun = nextRun;
            Status = status;
            JobType = jobType;
        }

        #region --- Properties ---

        public string Id { get; }

        public string Name { get; }

        public string UserId { get; }

        public string CustomerId { get; }

        public string HubId { get; }

        public string ProjectId { get; }

        public IReadOnlyList<JobFile> Models { get; }

        public IReadOnlyList<JobDirectory> Directories { get; }

        public JobScheduleType ScheduleType { get; }

        public Schedule Schedule { get; }

        public JobRunBase LastRun { get; }

        public JobRunBase NextRun { get; }

        public JobStatusType Status { get; }

        public JobType JobType { get; }

        #endregion

    }
}
