namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    /// <summary>
    /// Type of hub
    /// </summary>
    public enum HubType
    {
        /// <summary>
        /// Unknown. This indicates that we did not process this hub using the BIT framework yet.
        /// </summary>
        Unknown,

        /// <summary>
        /// A360
        /// </summary>
        A360,

        /// <summary>
        /// B360 Team
        /// </summary>
        B360Team,

        /// <summary>
        /// B360 Document Management (BIM 360)
        /// </summary>
        B360,
        
        /// <summary>
        /// Deleted is -1, outside the 0-based sequence; Unknown is 0 and so is the default.
        /// </summary>
        Deleted = -1
    }
}
