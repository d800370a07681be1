using System;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;

namespace JALRANIX.DALTATRO.StandardizedData.API.DataModel
{
    /// <summary>
    /// Represents a Shared Parameter from a Shared Parameter Data Text File.
    /// </summary>
    public class SharedParameterDataTextFile
    {
        /// <summary>
        /// GUID that serves as unique identifier for the Shared Parameter.
        /// </summary>
        public Guid ID { get; }

        /// <summary>
        /// Name of the Shared Parameter.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Description of the Shared Parameter.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Data type of the Shared Parameter.
        /// </summary>
        public string DataType { get; }

        /// <summary>
        /// Data category of the Shared Parameter.
        /// </summary>
        public string DataCategory { get; set; }

        /// <summary>
        /// Value indicating whether the Shared Parameter is user editable.
        /// </summary>
        public bool UserModifiable { get; set; }

        /// <summary>
        /// Value indicating whether this Shared Parameter is visible in the Revit UI.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Whether the parameter should be hidden if the value is null or empty.
        /// </summary>
        public bool HideWhenNoValue { get; set; }

        /// <summary>
        /// Value indicating whether a project parameter is an instance or type parameter.
        /// When binding a new Family parameter to the shared parameter file, this value defines how the parameter is bound to categories.
        /// </summary>
        public bool? Instance { get; set; }

        /// <summary>
        /// The gathered data that to be filled in if the parameter should be grouped under a specific parameter grouping in the Revit UI.
        /// </summary>
        public RevitParameterGroupData GroupUnder { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharedParameterDataTextFile"/> class.
        /// </summary>
        /// <param name="id">The unique identifier of the Shared Parameter.</param>
        /// <param name="name">The name of the Shared Parameter.</param>
        /// <param name="dataType">The data type of the Shared Parameter.</param>
        public SharedParameterDataTextFile(Guid id, string name, string dataType)
        {
            // The GUID is stored as given. Guid.Empty is not rejected, and uniqueness across
            // parameters is not checked here.
            ID = id;
            // Name and DataType are required and cannot change after construction. Only null
            // throws; empty or whitespace strings are accepted.
            Name = name ?? throw new ArgumentNullException(nameof(name));
            DataType = dataType ?? throw new ArgumentNullException(nameof(dataType));
            // By default a parameter is visible and user-modifiable unless the caller turns these
            // off. HideWhenNoValue starts false. Instance starts null, meaning unset rather than
            // type. Description, DataCategory and GroupUnder stay null until assigned.
            Visible = true;
            UserModifiable = true;
        }
    }
}
