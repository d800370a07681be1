using System;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Files
{
    /// <summary>
    /// Represents a directory (i.e. a folder or an item) within the AutoCAD 360 cloud.
    /// </summary>
    public abstract class FileOrDirectory360 : IFileOrDirectory360
    {
        /// <summary>
        /// Id, name and project must be non-blank; display name and parent may be null, and
        /// last-updated fields are stored unchecked.
        /// </summary>
        protected FileOrDirectory360(string id,
                                     string name,
                                     string? displayName,
                                     string projectId,
                                     string? parentId,
                                     DateTime lastUpdated,
                                     string lastUpdatedBy,
                                     bool isHidden)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentException($"Value cannot be null or whitespace.", nameof(id));
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException($"Value cannot be null or whitespace.", nameof(name));
            }

            if (string.IsNullOrWhiteSpace(projectId))
            {
                throw new ArgumentException($"Value cannot be null or whitespace.", nameof(projectId));
            }

            Id = id;
            Name = name;
            DisplayName = displayName;
            ProjectId = projectId;
            ParentId = parentId;
            LastUpdated = lastUpdated;
            LastUpdatedBy = lastUpdatedBy;
            IsHidden = isHidden;
        }

        #region ---- Properties ----

        /// <summary>
        /// The file/folder unique id.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// The file/folder name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The file/folder name to display to users in a UI.
        /// </summary>
        public string? DisplayName { get; }

        /// <summary>
        /// The unique Id of this file or folder's parent within the A360 virtual tree (in this case it is a directory -  sometimes known as a folder to the end 
        /// user - or the root directory). If the id is null/empty, the file is the root of a hub within the AutoCAD 360 cloud.
        /// </summary>
        public string? ParentId { get; }

        /// <summary>
        /// The unique Id of the project to which this file or directory belongs within the AutoCAD 360 cloud.
        /// </summary>
        public string ProjectId { get; }

        public DateTime LastUpdated { get; }

        public string LastUpdatedBy { get; }

        public bool IsHidden { get; }

        #endregion

        #region ---- Methods ----
        /// <summary>
        /// Lets callers tell files from folders without a type test; each subclass returns a fixed
        /// value.
        /// </summary>
        public abstract bool IsDirectory { get; }

        #endregion
    }
}
