using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.EquipmentData.API.DataModel {
    /// <summary>
    /// Describes a family intended to be processed by the Equipment Data API.
    /// </summary>
    public class FamilyData {
        /// <summary>
        /// Gets the path of the family that has either been processed or is about to be processed.
        /// </summary>
        public string FilePath { get; }

        /// <summary>
        /// Gets the name of the family that is being processed.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets a list of the types in the family.
        /// </summary>
        public List<TypeData> Types { get; }

        /// <summary>
        /// Both path and name are required; a null for either throws ArgumentNullException before
        /// any state is set.
        /// </summary>
        public FamilyData(string filePath, string name) {
            FilePath = filePath ?? throw new ArgumentNullException(nameof(filePath));
            Name = name ?? throw new ArgumentNullException(nameof(name));
            // Types starts empty and is filled later, one entry per family type, when types are
            // read from the family.
            Types = new List<TypeData>();
        }
    }
} 
