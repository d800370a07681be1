using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// The contact list of a document and the contact being edited.
    /// </summary>
    public class ContactDialogVM : NotifyBase
    {
        private Contact _editing;
        private bool _dirty;
        private bool _editMode;

        /// <summary>
        /// Raised when the contacts should be validated, e.g. when the current one is saved.
        /// </summary>
        public event Action ValidateContacts;

        /// <summary>
        /// Raised by GetClassification; the host picks a classification for the contact.
        /// </summary>
        public event Action<Contact> ClassificationRequested;

        public ObservableCollection<Contact> Contacts { get; } = new ObservableCollection<Contact>();

        public Contact EditingContact
        {
            get => _editing;
            set
            {
                if (_editing == value)
                    return;
                _editing = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(AllFields));
            }
        }

        public IEnumerable<ContactField> AllFields => _editing?.AllFields ?? Enumerable.Empty<ContactField>();

        public bool EditMode => _editMode;

        public bool IsDirty => _dirty;

        public ContactDialogVM()
        {
            Contacts.CollectionChanged += (s, e) =>
            {
                _dirty = true;
                foreach (Contact c in e.NewItems ?? new List<Contact>())
                    foreach (var f in c.AllFields)
                        f.PropertyChanged += Field_PropertyChanged;
            };
        }

        private void Field_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ContactField.Value))
                return;
            _dirty = true;
            _editMode = true;
        }

        public void Clean()
        {
            _dirty = false;
            _editMode = false;
        }

        public void CreateNewContact()
        {
            var contact = new Contact();
            contact.CreatedOn.Value = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            Contacts.Add(contact);
            EditingContact = contact;
            _editMode = true;
        }

        /// <summary>
        /// Validates the contacts and ends the edit; false when the current contact has an invalid
        /// field.
        /// </summary>
        public bool SaveCurrent()
        {
            ValidateContacts?.Invoke();
            if (_editing != null && _editing.AllFields.Any(x => !x.IsValid))
                return false;
            _editMode = false;
            return true;
        }

        public void RemoveContact(Contact contact)
        {
            Contacts.Remove(contact);
            if (_editing == contact)
                EditingContact = Contacts.FirstOrDefault();
        }

        public void GetClassification(Contact contact)
        {
            ClassificationRequested?.Invoke(contact);
        }
    }
}
