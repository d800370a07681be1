using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    /// <summary>
    /// Represents a user with "roles" that they can fulfill.
    /// </summary>
    public interface IRoleUser
    {
        string Id { get; }

        /// <summary>
        /// A HashSet, so each role is held at most once.
        /// </summary>
        HashSet<string> Roles { get; }
    }
}
