/*
 * Models a cloud file as an immutable FileOrDirectory360 with a file type, version, size, lock and
 * processing state, and paths. The constructor passes directoryId to the base as the parent id,
 * and DirectoryId later reads it back from ParentId. The base constructor runs first, so its id,
 * name and projectId checks fail before the fileType check here.
 */
using System;
using RD.Utility;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Files
{
    /// <summary>
    /// Represents a cloud file within the AutoCAD 360 cloud.
    /// </summary>
    public class File360 : FileOrDirectory360
    {
        public File360(string id,
                       string name,
                       string? displayName,
                       string projectId,
                       string directoryId,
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
                   lastUpdated,
                   lastUpdatedBy,
                   isHidden)
        {
            // A null fileType throws, so FileType is never null and FileNameWithExtension can call
            // it without a check.
            FileType = fileType ?? throw new ArgumentNullException(nameof(fileType));
            Thumbnail = thumbnail;
            VersionNumber = versionNumber;
            ObjectId = objectId;
            IsComposite = isComposite;
            Size = size;
            IsLocked = isLocked;
            PathInProject = pathInProject;
            DerivativesId = derivativesId;
            IsProcessed = isProcessed;
            CompositeParentFile = compositeParentFile;
        }

        #region ---- Properties ----

        /// <summary>
        /// DirectoryId is not stored on its own; it reads ParentId through ThrowIfNull with the
        /// message shown.
        /// </summary>
        public string DirectoryId => ParentId.ThrowIfNull("Files must have a parent");

        public FileType FileType { get; }

        public string? Thumbnail { get; }

        public override bool IsDirectory => false;

        public int VersionNumber { get; }

        public string ObjectId { get; }

        public bool IsComposite { get; }

        public long Size { get; }

        public bool IsLocked { get; }

        public string PathInProject { get; }

        public string? DerivativesId { get; }

        public bool IsProcessed { get; }

        public string? CompositeParentFile { get; }

        /// <summary>
        /// Asks the file type to build the full file name from Name; the result depends on the
        /// FileType implementation.
        /// </summary>
        public string FileNameWithExtension => FileType.GetFileNameWithExtension(Name);

        #endregion
    }
}
