/*
 * Holds one rule of a custom check and the Check that owns it. Every rule field is set through
 * Set, which ignores an unchanged value, marks the owning check dirty and raises the change. Clone
 * copies all eleven rule fields into a new Filter under another check.
 */
using System;
using System.Runtime.CompilerServices;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.ModelChecker.API.Extensions;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    /// <summary>
    /// One rule of a custom check: a category of test, the property it reads, a condition and a
    /// value, joined to the rules before it by its operator.
    /// </summary>
    public class Filter : NotifyBase
    {
        private Enums.Operators _operator;
        private Enums.Categories _category;
        private Enums.Conditions _condition;
        private string _property;
        private string _value;
        private string _fieldTitle;
        private Enums.Units _unit;
        private Enums.UnitClasses _unitClass;
        private bool _fieldIsUserDefined;
        private bool _caseInsensitive;
        private Enums.ValidationTypes _validation;

        public Filter(Check parent, string id)
        {
            Check = parent;
            // A null, unparsable or Guid.Empty id gets a fresh Guid, so every filter ends up with
            // a non-empty Id.
            Id = Guid.TryParse(id, out var guid) && guid != Guid.Empty ? guid : Guid.NewGuid();
        }

        public Filter(Check parent) : this(parent, null)
        {
        }

        public Guid Id { get; }
        public Check Check { get; }

        public Enums.Operators Operator { get => _operator; set => Set(ref _operator, value); }
        public Enums.Categories Category { get => _category; set => Set(ref _category, value); }
        public Enums.Conditions Condition { get => _condition; set => Set(ref _condition, value); }
        public string Property { get => _property; set => Set(ref _property, value); }
        public string Value { get => _value; set => Set(ref _value, value); }
        public string FieldTitle { get => _fieldTitle; set => Set(ref _fieldTitle, value); }
        public Enums.Units Unit { get => _unit; set => Set(ref _unit, value); }
        public Enums.UnitClasses UnitClass { get => _unitClass; set => Set(ref _unitClass, value); }
        public bool FieldIsUserDefined { get => _fieldIsUserDefined; set => Set(ref _fieldIsUserDefined, value); }
        public bool CaseInsensitive { get => _caseInsensitive; set => Set(ref _caseInsensitive, value); }
        public Enums.ValidationTypes Validation { get => _validation; set => Set(ref _validation, value); }

        /// <summary>
        /// The value as shown to the user, quoted.
        /// </summary>
        public string DisplayText => $"\"{Value.GetDisplayValue()}\"";

        /// <summary>
        /// The clone gets a new Id from the one-argument constructor. Its initializer runs through
        /// Set, so any value that differs from the field defaults marks the new parent check dirty.
        /// </summary>
        internal Filter Clone(Check parent)
        {
            return new Filter(parent)
            {
                Operator = Operator, Category = Category, Condition = Condition, Property = Property, Value = Value,
                FieldTitle = FieldTitle, Unit = Unit, UnitClass = UnitClass, FieldIsUserDefined = FieldIsUserDefined,
                CaseInsensitive = CaseInsensitive, Validation = Validation
            };
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propName = null)
        {
            // The static object.Equals also handles null strings, so setting null over null does
            // nothing.
            if (Equals(field, value)) return;
            field = value;
            // A filter with no parent check still raises changes but marks nothing dirty.
            if (Check != null) Check.IsDirty = true;
            OnPropertyChanged(propName);
            // DisplayText is computed from Value, so listeners must be told it changed too.
            if (propName == nameof(Value)) OnPropertyChanged(nameof(DisplayText));
        }
    }
}
