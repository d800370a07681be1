/*
 * Models a cloud directory as a FileOrDirectory360 whose IsDirectory is always true and which adds
 * a read-only list of visible types.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Files
{
    /// <summary>
    /// Represents a directory within the AutoCAD 360 cloud.
    /// </summary>
    public class Directory360 : FileOrDirectory360
    {
        public Directory360(string id,
                            string name,
                            string displayName,
                            string projectId,
                            string parentId,
                            DateTime lastUpdated,
                            string lastUpdatedBy,
                            IReadOnlyCollection<string> visibleTypes,
                            bool isHidden)
            : base(id, name, displayName, projectId, parentId, lastUpdated, lastUpdatedBy, isHidden)
        {
            // A null visibleTypes becomes an empty list, so VisibleTypes is never null after
            // construction.
            VisibleTypes = visibleTypes ?? new List<string>();
        }

        public override bool IsDirectory => true;

        public IReadOnlyCollection<string> VisibleTypes { get; }
    }
}
