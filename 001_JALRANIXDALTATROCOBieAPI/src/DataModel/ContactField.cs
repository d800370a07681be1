using System;
using System.Globalization;
using JALRANIX.DALTATRO.Common.API;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// One column of a contact; IsValid is set by the contact validation.
    /// </summary>
    public class ContactField : NotifyBase
    {
        private string _value = string.Empty;
        private bool _valid = true;

        public ColumnTypes DataType { get; }

        public string Value
        {
            get => _value;
            set
            {
                if (_value == value)
                    return;
                _value = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ValueAsDate));
            }
        }

        /// <summary>
        /// The value read as a date, or null when it is not one.
        /// </summary>
        public DateTime? ValueAsDate => DateTime.TryParse(_value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;

        public bool IsValid
        {
            get => _valid;
            set
            {
                if (_valid == value)
                    return;
                _valid = value;
                OnPropertyChanged();
            }
        }

        public ContactField(ColumnTypes dataType)
        {
            DataType = dataType;
        }

        public override string ToString() => DataType.GetDisplayValue();
    }
}
