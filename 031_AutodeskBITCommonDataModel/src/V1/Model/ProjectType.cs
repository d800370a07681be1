namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    /// <summary>
    /// Project type enumeration
    /// </summary>
    public enum ProjectType
    {
        /// <summary>
        /// Unknown project type
        /// </summary>
        Unknown,
        /// <summary>
        /// Project A360
        /// </summary>
        A360,
        /// <summary>
        /// Project B360 Team
        /// </summary>
        B360Team,
        /// <summary>
        /// Project B360 Docs
        /// </summary>
        B360Docs,
        /// <summary>
        /// Autodesk Construction Cloud Project
        /// </summary>
        ACC,
        /// <summary>
        /// Deleted is -1, apart from the 0-based sequence; Unknown is 0, the default. New members
        /// added after ACC keep existing numbers.
        /// </summary>
        Deleted = -1
    }
}
