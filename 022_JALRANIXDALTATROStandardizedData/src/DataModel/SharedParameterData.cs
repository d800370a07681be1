/*
 * Holds plain data for shared parameters and the integer-numbered groups that collect them; each
 * group starts with an empty parameter list that callers fill after construction.
 */
using System;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.StandardizedData.API.DataModel
{
    public class SharedParameterData
    {
        public Guid ID { get; }
        public string Name { get; }
        public string Description { get; set; }
        public string DataType { get; }
        public string DataCategory { get; set; }
        public bool UserModifiable { get; set; }
        public bool Visible { get; set; }
        public bool HideWhenNoValue { get; set; }
        /// <summary>
        /// Nullable, so it has three states; the constructor leaves it null, meaning unset.
        /// </summary>
        public bool? Instance { get; set; }

        public SharedParameterData(Guid id, string name, string dataType)
        {
            ID = id;
            Name = name ?? throw new ArgumentNullException(nameof(name));
            DataType = dataType ?? throw new ArgumentNullException(nameof(dataType));
            // Visible and UserModifiable default to true; HideWhenNoValue stays false.
            Visible = true;
            UserModifiable = true;
        }
    }

    public class SharedParameterGroupData
    {
        public int ID { get; }
        public string Name { get; }
        /// <summary>
        /// Only the reference is fixed; callers add parameters directly, and nothing stops
        /// duplicates.
        /// </summary>
        public List<SharedParameterData> Parameters { get; }

        public SharedParameterGroupData(int id, string name)
        {
            ID = id;
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Parameters = new List<SharedParameterData>();
        }
    }
}
