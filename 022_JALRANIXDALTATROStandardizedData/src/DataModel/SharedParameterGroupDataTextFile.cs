using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;

namespace JALRANIX.DALTATRO.StandardizedData.API.DataModel
{
    /// <summary>
    /// Represents a Shared Parameter Group Definition from a Shared Parameter Data Text File.
    /// </summary>
    public class SharedParameterGroupDataTextFile
    {
        /// <summary>
        /// Unique identifier of the definition group.
        /// </summary>
        public int ID { get; }

        /// <summary>
        /// Name of the definition group.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Entries representing the Shared Parameters belonging to this Shared Parameter group.
        /// </summary>
        public List<SharedParameterDataTextFile> Parameters { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharedParameterGroupDataTextFile"/> class.
        /// </summary>
        /// <param name="id">The unique identifier of the group.</param>
        /// <param name="name">The name of the group.</param>
        public SharedParameterGroupDataTextFile(int id, string name)
        {
            // The ID is stored without range or uniqueness checks, so keeping group IDs distinct
            // is up to the caller.
            ID = id;
            Name = name ?? throw new ArgumentNullException(nameof(name));
            // The list starts empty. Parameters get no back-reference to their group, so nothing
            // here stops one parameter from being added to several groups or twice to the same
            // one.
            Parameters = new List<SharedParameterDataTextFile>();
        }
    }
}
