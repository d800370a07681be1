/*
 * Bundles the inputs for listing files in one directory of a project for a user: which file types
 * to include, whether to recurse, hide directories, read to the end, include deleted items, pick a
 * page, filter by name, and filter on the client. The constructor checks the three identifiers and
 * stores every option unchanged, so all properties are read-only afterwards.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Files
{
    public class ListFilesRequest
    {
        /// <summary>
        /// With only the three ids given, recursive is true, includeDeleted is false, fileTypes,
        /// pageNumber and nameFilter are null, and the other flags are false.
        /// </summary>
        public ListFilesRequest(string userId,
                                string projectId,
                                string directoryId,
                                bool recursive = true,
                                ICollection<FileType> fileTypes = null,
                                bool hideDirectoriesWhenFilteringNonRecursive = false,
                                bool readToEnd = false,
                                bool? includeDeleted = false,
                                int? pageNumber = null,
                                string? nameFilter = null,
                                bool filterClientSide = false)
        {
            // The checks run in order userId, projectId, directoryId, so only the first missing
            // value is reported; IsNullOrEmpty lets a whitespace-only string such as " " through.
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("'userId' cannot be null or empty.", nameof(userId));
            }

            if (string.IsNullOrEmpty(projectId))
            {
                throw new ArgumentException("'projectId' cannot be null or empty.", nameof(projectId));
            }

            if (string.IsNullOrEmpty(directoryId))
            {
                throw new ArgumentException("'directoryId' cannot be null or empty.", nameof(directoryId));
            }

            UserId = userId;
            ProjectId = projectId;
            DirectoryId = directoryId;
            Recursive = recursive;
            // FileTypes is stored as the caller's collection and stays null when none is given.
            FileTypes = fileTypes;
            HideDirectoriesWhenFilteringNonRecursive = hideDirectoriesWhenFilteringNonRecursive;
            ReadToEnd = readToEnd;
            IncludeDeleted = includeDeleted;
            PageNumber = pageNumber;
            NameFilter = nameFilter;
            FilterClientSide = filterClientSide;
        }

        public string UserId { get; }

        public string ProjectId { get; }

        public string DirectoryId { get; }

        public bool Recursive { get; }

        public ICollection<FileType> FileTypes { get; }

        public bool HideDirectoriesWhenFilteringNonRecursive { get; }

        public bool ReadToEnd { get; }

        public bool? IncludeDeleted { get; }

        public int? PageNumber { get; }

        public string? NameFilter { get; }

        public bool FilterClientSide { get; }
    }
}
