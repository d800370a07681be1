using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// The fields to fill in the model and the options of the fill.
    /// </summary>
    public class FieldsVM : NotifyBase
    {
        private Contact _contact;

        /// <summary>
        /// Raised by ShowContacts; the host opens the contact editor.
        /// </summary>
        public event Action ShowContactsRequested;

        public IEnumerable<FieldData> AllFields { get; }

        public Contact SelectedContact
        {
            get => _contact;
            set
            {
                if (_contact == value)
                    return;
                _contact = value;
                OnPropertyChanged();
            }
        }

        public bool SetBlankToNa { get; set; }
        public bool UseElementID { get; set; }
        public bool COBieElementsOnly { get; set; }
        public bool Ungroup { get; set; }

        public FieldsVM(IEnumerable<FieldData> fields)
        {
            AllFields = fields.ToList();
        }

        public void ShowContacts()
        {
            ShowContactsRequested?.Invoke();
        }

        /// <summary>
        /// CreatedBy is filled from the selected contact, so it needs one unless it is skipped.
        /// </summary>
        public bool ValidateClose()
        {
            return SelectedContact != null || AllFields.All(x => x.FieldType != ColumnTypes.CreatedBy || x.FieldSetting == FieldSettings.None);
        }
    }
}
