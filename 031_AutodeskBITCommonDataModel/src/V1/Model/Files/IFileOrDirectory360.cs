namespace Autodesk.BIT.Common.DataModel.V1.Model.Files
{
    using System;

    /// <summary>
    /// Common view of a file or folder in a hub project. ParentId and ProjectId link an item to its
    /// containers, and LastUpdatedBy holds a user ID rather than a display name.
    /// </summary>
    public interface IFileOrDirectory360
    {
        /// <summary>
        /// Get the ID of this item
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Is it a folder or file?
        /// </summary>
        bool IsDirectory { get; }

        /// <summary>
        /// Get the name of the item.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Get ID of the parent item.
        /// </summary>
        string ParentId { get; }

        /// <summary>
        /// Get the id of the project containing it.
        /// </summary>
        string ProjectId { get; }

        /// <summary>
        /// Get the date/time last it was updated
        /// </summary>
        DateTime LastUpdated { get; }

        /// <summary>
        /// Get the ID of the user who last updated it
        /// </summary>
        string LastUpdatedBy { get; }

        /// <summary>
        /// Generally folders that BIM 360 automatically creates
        /// for a new B360 project
        /// </summary>
        bool IsHidden { get; }
    }
}
