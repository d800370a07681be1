/*
 * Wraps a SharedParameterData with editable settings: instance or type binding, parameter group,
 * display unit, classification, categories and the value and default value. Value and DefaultValue
 * are checked by a shared validator against the parameter's type, and an invalid string throws
 * instead of being stored. The *Display properties convert between stored database units and the
 * chosen DisplayUnit through ServiceContainer.UnitConverter. When no unit or converter is set, or
 * the text is not a number, they pass the text through unchanged. SetNewUseType and
 * SetNewClassificationValue store their inputs and then rebuild Value or DefaultValue from the
 * classification key and description.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Validation;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    /// <summary>
    /// A class representing a Parameter with concrete settings, which will apply to its Instance/Type, its Grouping in the Project Browser as well as the calculation of its Classifications values.
    /// </summary>
    public class ParameterSetting : NotifyBase
    {
        /// <summary>
        /// Static, so every ParameterSetting uses the same validator instance. Empty values pass,
        /// so a value can be cleared.
        /// </summary>
        private static readonly ParameterValueValidator _validator = new ParameterValueValidator { AllowEmptyValues = true };
        private bool _instance;
        private RevitParameterGroupData _group;
        private string _defaultValue;
        private string _value;
        private string _classificationKey;
        private string _classificationDescription;
        private ClassificationValueUseTypes _cmValueUseType;
        private DisplayUnitData _displayUnit;
        private bool _alignGroups;
        public SharedParameterData Parameter { get; }
        public bool Instance
        {
            get => _instance;
            set
            {
                if (_instance == value)
                {
                    return;
                }
                _instance = value;
                OnPropertyChanged();
            }
        }
        public RevitParameterGroupData RevitParameterGroup
        {
            get => _group;
            set
            {
                if (_group == value)
                {
                    return;
                }
                _group = value;
                OnPropertyChanged();
            }
        }
        public string DefaultValue
        {
            get => _defaultValue;
            set
            {
                if (_defaultValue == value)
                {
                    return;
                }
                // Runs only when the value really changes, so assigning the current value again
                // never throws. A failed check leaves the old value in place.
                if (!_validator.Validate(value, Parameter.ParameterType, out string message))
                {
                    throw new Exception(message);
                }
                _defaultValue = value;
                OnPropertyChanged();
                // DefaultValueDisplay is derived from DefaultValue, so bindings on it must refresh
                // as well.
                OnPropertyChanged(nameof(DefaultValueDisplay));
            }
        }
        public string DefaultValueDisplay
        {
            get
            {
                // The stored value is parsed and the result written in InvariantCulture.
                if (DisplayUnit == null || ServiceContainer.UnitConverter == null || !double.TryParse(DefaultValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var dValue))
                {
                    return DefaultValue;
                }

                double returnVal = ServiceContainer.UnitConverter.ConvertFromDbUnits(dValue, DisplayUnit);
                return returnVal.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                // Input is parsed with the current culture's default number rules. It is converted
                // to database units and stored in invariant culture, so the stored form matches
                // what the getter parses. Non-numeric text is stored as typed and still goes
                // through DefaultValue's validation.
                if (DisplayUnit == null || ServiceContainer.UnitConverter == null || !double.TryParse(value, out var uiValue))
                {
                    DefaultValue = value;
                    return;
                }
                double returnVal = ServiceContainer.UnitConverter.ConvertToDbUnits(uiValue, DisplayUnit);
                DefaultValue = returnVal.ToString(CultureInfo.InvariantCulture);
            }
        }
        public string ValueDisplay
        {
            get
            {
                // Same conversion as DefaultValueDisplay, applied to Value. With no DisplayUnit,
                // for example, "12.5" is returned exactly as stored.
                if (DisplayUnit == null || ServiceContainer.UnitConverter == null || !double.TryParse(Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var dValue))
                {
                    return Value;
                }
                double returnVal = ServiceContainer.UnitConverter.ConvertFromDbUnits(dValue, DisplayUnit);
                return returnVal.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                // Converts the typed number to database units before storing it. Text that cannot
                // be converted is passed to Value as it is.
                if (DisplayUnit == null || ServiceContainer.UnitConverter == null || !double.TryParse(value, out var uiValue))
                {
                    Value = value;
                    return;
                }
                double returnVal = ServiceContainer.UnitConverter.ConvertToDbUnits(uiValue, DisplayUnit);
                Value = returnVal.ToString(CultureInfo.InvariantCulture);
            }
        }
        public string Value
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }
                // Validation is the same as for DefaultValue, so an invalid string throws and the
                // stored value is kept.
                if (!_validator.Validate(value, Parameter.ParameterType, out string message))
                {
                    throw new Exception(message);
                }
                _value = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ValueDisplay));
            }
        }
        public string ClassificationKey
        {
            get => _classificationKey;
            set
            {
                if (_classificationKey == value)
                {
                    return;
                }
                _classificationKey = value;
                OnPropertyChanged();
            }
        }
        public string ClassificationDescription
        {
            get => _classificationDescription;
            set
            {
                if (_classificationDescription == value)
                {
                    return;
                }
                _classificationDescription = value;
                OnPropertyChanged();
            }
        }
        public ClassificationValueUseTypes CMValueUseType
        {
            get => _cmValueUseType;
            set
            {
                if (_cmValueUseType == value)
                {
                    return;
                }
                _cmValueUseType = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Starts empty. It is filled by other code with the units offered for this parameter.
        /// </summary>
        public List<DisplayUnitData> UnitOptions { get; }
        public DisplayUnitData DisplayUnit
        {
            get => _displayUnit;
            set
            {
                // DisplayUnitData does not override equality, so this is a reference comparison.
                // An equal but new unit object still counts as a change.
                if (_displayUnit == value)
                {
                    return;
                }
                _displayUnit = value;
                OnPropertyChanged();
                // Both display strings depend on the selected unit, so both are refreshed when it
                // changes.
                OnPropertyChanged(nameof(ValueDisplay));
                OnPropertyChanged(nameof(DefaultValueDisplay));
            }
        }
        public string GroupingKey { get; set; }
        public string GroupingDisplay { get; set; }

        #region Delegates
        public string Name => Parameter.Name;
        public string Description => Parameter.Description;
        /// <summary>
        /// True for the placeholder that SharedParameterData.GetPlaceholderParameterData builds,
        /// since it has an empty Guid.
        /// </summary>
        public bool IsPlaceholder => Parameter.Id == Guid.Empty;
        /// <summary>
        /// Fixed true/false choices for boolean pickers. Each instance gets its own list.
        /// </summary>
        public List<bool> BooleanOptions { get; } = new List<bool> { true, false };
        public bool AlignGroups
        {
            get => _alignGroups;
            set
            {
                if (_alignGroups == value)
                {
                    return;
                }
                _alignGroups = value;
                OnPropertyChanged();
            }
        }
        public ObservableCollection<BicData> Categories { get; }
        #endregion

        #region Construction
        /// <summary>
        /// Main constructor for the Setting.
        /// </summary>
        /// <param name="parameter">The base parameter.</param>
        public ParameterSetting(SharedParameterData parameter)
        {
            Parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
            // NumberAndDescription is the starting use type, so UpdateValues joins key and
            // description until this is changed.
            CMValueUseType = ClassificationValueUseTypes.NumberAndDescription;
            UnitOptions = new List<DisplayUnitData>();
            Categories = new ObservableCollection<BicData>();
            AlignGroups = true;
            // Adding or removing a category is reported as a change of the Categories property, so
            // bindings on the whole collection refresh.
            Categories.CollectionChanged += (sender, args) => OnPropertyChanged(nameof(Categories));
        }
        #endregion
        #region Functions
        /// <summary>
        /// The use type must be set before UpdateValues, because that method picks its branch from
        /// CMValueUseType.
        /// </summary>
        public void SetNewUseType(ClassificationValueUseTypes useType, string concatenationValue, bool setDefault)
        {
            CMValueUseType = useType;
            UpdateValues(setDefault, concatenationValue);
        }
        /// <summary>
        /// Both parts are stored before the rebuild, which reads them back from the properties.
        /// </summary>
        public void SetNewClassificationValue(string key, string description, string concatenationValue, bool setDefault)
        {
            ClassificationKey = key ?? throw new ArgumentNullException(nameof(key));
            ClassificationDescription = description ?? throw new ArgumentNullException(nameof(description));
            UpdateValues(setDefault, concatenationValue);
        }
        public ParameterSetting ShallowClone()
        {
            // MemberwiseClone copies references, so the clone shares Parameter, UnitOptions,
            // Categories and BooleanOptions with the original. Changing one of those lists through
            // the clone also changes the original.
            return (ParameterSetting)MemberwiseClone();
        }
        /// <summary>
        /// Helper method that updates the underlying parameter values based on the current ClassificationKey, ClassificationDescription, CMValueUseType and ConcatenationValue settings.
        /// </summary>
        /// <param name="setDefault">Whether to set the DefaultValue or the Value for this operation.</param>
        /// <param name="concatenationValue">The concatenation value to use.</param>
        private void UpdateValues(bool setDefault, string concatenationValue)
        {
            // Writes either Value or DefaultValue, and the write goes through validation, so a
            // result the parameter type rejects throws here.
            switch (CMValueUseType)
            {
                case ClassificationValueUseTypes.Number:
                    if (setDefault)
                    {
                        DefaultValue = ClassificationKey;
                    }
                    else
                    {
                        Value = ClassificationKey;
                    }
                    break;
                case ClassificationValueUseTypes.Description:
                    if (setDefault)
                    {
                        DefaultValue = ClassificationDescription;
                    }
                    else
                    {
                        Value = ClassificationDescription;
                    }
                    break;
                case ClassificationValueUseTypes.NumberAndDescription:
                    // For example, key "21-02", concatenation " - " and description "Doors" give
                    // "21-02 - Doors". A null concatenationValue adds nothing.
                    string concat = ClassificationKey + concatenationValue + ClassificationDescription;
                    if (setDefault)
                    {
                        DefaultValue = concat;
                    }
                    else
                    {
                        Value = concat;
                    }
                    break;
                default:
                    // Reached only for values outside the defined enum members, such as an integer
                    // cast to the enum.
                    throw new ArgumentOutOfRangeException(nameof(CMValueUseType), CMValueUseType, null);
            }
        }
        #endregion
    }
}
