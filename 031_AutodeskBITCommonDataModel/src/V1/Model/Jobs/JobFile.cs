/*
 * Models a file chosen for a job, adding hub, region, project and parent details to File360. All
 * the file arguments go to the File360 constructor, which runs first, so its checks on id, name,
 * projectId and fileType come before the directoryId check here. Unlike JobDirectory, the only
 * added check is on directoryId, and region has a fallback rather than a check.
 */
using System;
using Autodesk.BIT.Common.DataModel.V1.Model.Files;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    /// <summary>
    /// Represents a cloud file within the AutoCAD 360 cloud.
    /// </summary>
    public class JobFile : File360, IJobFileOrDirectory
    {
        public JobFile(string id,
                       string name,
                       string? displayName,
                       string hubId,
                       string hubName,
                       string region,
                       HubType hubType,
                       string projectId,
                       string projectName,
                       ProjectType projectType,
                       string directoryId,
                       string? parentName,
                       FileType fileType,
                       string? thumbnail,
                       DateTime lastUpdated,
                       string lastUpdatedBy,
                       int versionNumber,
                       string objectId,
                       bool isComposite,
                       long size,
                       bool isHidden,
                       bool isLocked,
                       string pathInProject,
                       string? derivativesId,
                       bool isProcessed,
                       string compositeParentFile)
            : base(id,
                   name,
                   displayName,
                   projectId,
                   directoryId,
                   fileType,
                   thumbnail,
                   lastUpdated,
                   lastUpdatedBy,
                   versionNumber,
                   objectId,
                   isComposite,
                   size,
                   isHidden,
                   isLocked,
                   pathInProject,
                   derivativesId,
                   isProcessed,
                   compositeParentFile)
        {
            // The base takes directoryId as its parent id without a check, so this is where a
            // null, empty or whitespace directoryId is rejected.
            if (string.IsNullOrWhiteSpace(directoryId))
            {
                throw new ArgumentException("'directoryId' cannot be null or whitespace.", nameof(directoryId));
            }

            HubId = hubId;
            HubName = hubName;
            // Only a null region becomes "US"; an empty or whitespace region is kept as given.
            Region = region ?? "US";
            HubType = hubType;
            ProjectName = projectName;
            ProjectType = projectType;
            ParentName = parentName;
        }

        #region ---- Properties ----

        public string HubId { get; }

        public string? HubName { get; }

        public string Region { get; }

        public HubType HubType { get; }

        /// <summary>
        /// The name of the project to which the file belongs.
        /// </summary>
        public string ProjectName { get; }

        public string? ParentName { get; }

        public ProjectType ProjectType { get; }

        #endregion
    }
}
