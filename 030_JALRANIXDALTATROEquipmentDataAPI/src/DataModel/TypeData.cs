using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.EquipmentData.API.DataModel {
    /// <summary>
    /// Describes a type that was obtained from a Revit family.
    /// </summary>
    public class TypeData {
        /// <summary>
        /// Gets the name of the family type.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets a list of the parameters and their corresponding values and bindings to
        /// potentially write to a type.
        /// </summary>
        public List<ParameterSetting> ParameterSettings { get; }

        /// <summary>
        /// A null name throws ArgumentNullException; ParameterSettings starts empty so settings can
        /// be appended without a null check.
        /// </summary>
        public TypeData(string name) {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            ParameterSettings = new List<ParameterSetting>();
        }
    }
}
