using System;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    /// <summary>
    /// A class representing a Parameters as it is stored in a shared parameter file.
    /// </summary>
    public class SharedParameterData : NotifyBase
    {
        /// <summary>
        /// Identity fields are fixed at construction; Description, the unit display name and the
        /// flags can be changed later.
        /// </summary>
        private bool _isSelected;
        public Guid   Id       { get; }
        public string Name     { get; }
        public SharedParameterGroupData SharedParameterGroup { get; }
        public ParameterTypes ParameterType { get; }
        /// <summary>
        /// Required non-null, while UnitTypeDisplayName and Description may stay null.
        /// </summary>
        public string UnitTypeEnumValue { get; }
        public string UnitTypeDisplayName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Never null, because the constructor rejects a null group.
        /// </summary>
        public string SharedParameterGroupName => SharedParameterGroup.Name;
        public bool UserModifiable { get; set; }
        public bool HideWhenNoValue { get; set; }
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The constructing method for Shared Parameter Data.
        /// </summary>
        /// <param name="id">The Parameter Id.</param>
        /// <param name="name">The Parameter Name.</param>
        /// <param name="groupData">The Shared Parameter Group Data.</param>
        /// <param name="parameterType">The Parameter Type.</param>
        /// <param name="unitTypeEnum">The UnitType ID to assign.</param>
        /// <exception cref="ArgumentNullException">Thrown if any of the inputs are null.</exception>
        public SharedParameterData(Guid id, string name, SharedParameterGroupData groupData, ParameterTypes parameterType, string unitTypeEnum)
        {
            Id = id;
            Name = name ?? throw new ArgumentNullException(nameof(name));
            SharedParameterGroup = groupData ?? throw new ArgumentNullException(nameof(groupData));
            ParameterType = parameterType;
            UnitTypeEnumValue = unitTypeEnum ?? throw new ArgumentNullException(nameof(unitTypeEnum));
            // Parameters are user-modifiable unless a caller turns this off.
            UserModifiable = true;
        }
        public static SharedParameterData GetPlaceholderParameterData()
        {
            return new SharedParameterData(Guid.Empty, CommonResources.DefaultText_NoParametersDefined,
                SharedParameterGroupData.GetPlaceholderGroupData(), ParameterTypes.Text,
                CommonResources.DefaultText_NoUnitTypeDefined);
        }
    }
}
