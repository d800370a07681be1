using System;
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Files
{
    /// <summary>
    /// One page of a folder listing; the file and folder lists must not be null but may be empty.
    /// </summary>
    public class ListFilesResult
    {
        public ListFilesResult(IReadOnlyList<File360> files, IReadOnlyList<Directory360> directories, ForgePageData nextPage, ForgePageData? previousPage, bool specialFilter)
        {
            Files = files ?? throw new ArgumentNullException(nameof(files));
            Directories = directories ?? throw new ArgumentNullException(nameof(directories));
            // Only the previous page is declared nullable; nothing here checks the next page.
            NextPage = nextPage;
            PreviousPage = previousPage;
            SpecialFilter = specialFilter;
        }

        /// <summary>
        /// The files within the requested directory.
        /// </summary>
        public IReadOnlyList<File360> Files { get; }

        /// <summary>
        /// Child directories of the blob that was passed in.
        /// </summary>
        public IReadOnlyList<Directory360> Directories { get; }

        /// <summary>
        /// Information about the next page of results.
        /// </summary>
        public ForgePageData NextPage { get; }

        /// <summary>
        /// Information about the previous page of results.
        /// </summary>
        public ForgePageData? PreviousPage { get; }

        /// <summary>
        /// True if any 'special' filters apply to this request that modify how Recursive works. The most common is a filter by
        /// name, or maybe thumbails. This will seem odd and contradictory but in our scenario, always do recursion when doing
        /// a search for a specific file when filtering by name OR for thumbnails etc. For that reason, files at multiple levels
        /// of nesting may be returned but the Directories list will be empty.
        /// </summary>
        public bool SpecialFilter { get; }
    }
}
