/*
 * Models a directory chosen for a job, adding hub, region, project and parent details and a
 * recursive flag to Directory360. The Directory360 constructor runs first, which checks id, name
 * and projectId and replaces a null visibleTypes with an empty list before the hub and region
 * checks here run. The other added values are stored as given, so hubName, projectName and
 * parentName may be null.
 */
using System;
using System.Collections.Generic;
using Autodesk.BIT.Common.DataModel.V1.Model.Files;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    /// <summary>
    /// Represents a directory (i.e. a folder or an item) within the AutoCAD 360 cloud.
    /// </summary>
    public class JobDirectory : Directory360, IJobFileOrDirectory
    {
        public JobDirectory(string id,
                            string name,
                            string displayName,
                            string hubId,
                            string hubName,
                            string region,
                            HubType hubType,
                            string projectId,
                            string projectName,
                            ProjectType projectType,
                            string parentId,
                            string? parentName,
                            DateTime lastUpdated,
                            string lastUpdatedBy,
                            IReadOnlyCollection<string> visibleTypes,
                            bool recursive,
                            bool isHidden)
            : base(id, name, displayName, projectId, parentId, lastUpdated, lastUpdatedBy, visibleTypes, isHidden)
        {
            // Both hubId and region are rejected when null, empty or whitespace, hubId first.
            if (string.IsNullOrWhiteSpace(hubId))
            {
                throw new ArgumentException("'hubId' cannot be null or whitespace.", nameof(hubId));
            }

            if (string.IsNullOrWhiteSpace(region))
            {
                throw new ArgumentException("'region' cannot be null or whitespace.", nameof(region));
            }

            HubId = hubId;
            HubName = hubName;
            Region = region;
            HubType = hubType;
            ProjectName = projectName;
            ProjectType = projectType;
            ParentName = parentName;
            // Recursive is stored only; nothing in this class reads it.
            Recursive = recursive;
        }

        #region ---- Properties ----

        public string HubId { get; }

        public string? HubName { get; }

        public HubType HubType { get; }

        public string Region { get; }

        /// <summary>
        /// The name of the project to which the file belongs.
        /// </summary>
        public string ProjectName { get; }

        public ProjectType ProjectType { get; }

        public string? ParentName { get; }

        public bool Recursive { get; }

        #endregion
    }
}
