/*
 * Holds the ordered name parts and separator for one naming type, and tracks whether they were
 * changed. The constructor seeds the defaults before it starts listening for list changes, so the
 * defaults don't count as edits. The setters and list changes set the dirty flag until Clean
 * clears it. Clone rebuilds the fields on a fresh instance and copies the dirty state.
 */
using System.Collections.ObjectModel;
using JALRANIX.DALTATRO.Common.API;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// How the names of one kind of element are built: the fields in order, optionally joined by a
    /// separator.
    /// </summary>
    public class NamingConfiguration : NotifyBase
    {
        private bool _dirty;
        private bool _useSeparator = true;
        private string _separator;

        public NamingTypes NamingType { get; }
        public ObservableCollection<NamingFieldData> Fields { get; } = new ObservableCollection<NamingFieldData>();

        public bool UseSeparator
        {
            get => _useSeparator;
            set
            {
                if (_useSeparator == value)
                    return;
                _useSeparator = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        public string Separator
        {
            get => _separator;
            set
            {
                if (_separator == value)
                    return;
                _separator = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        public bool IsDirty => _dirty;

        /// <summary>
        /// Starts with the default fields of the naming type: the project fields, or for types,
        /// the family document fields when forProject is false.
        /// </summary>
        public NamingConfiguration(NamingTypes namingType, bool forProject)
        {
            NamingType = namingType;
            switch (namingType)
            {
                case NamingTypes.Spaces:
                    _separator = "-";
                    AddDefaults(NameFields.SpaceNumber, NameFields.SpaceName);
                    break;
                case NamingTypes.Types:
                    _separator = ":";
                    // Example: a Types configuration for a family document (forProject false)
                    // starts with FilenameNoExt, then FamilyName, joined by ':'.
                    if (forProject)
                        AddDefaults(NameFields.FamilySymbolFamily, NameFields.TypeName);
                    else
                        AddDefaults(NameFields.FilenameNoExt, NameFields.FamilyName);
                    break;
                case NamingTypes.Systems:
                    _separator = "-";
                    AddDefaults(NameFields.SystemName);
                    break;
                // Any naming type without its own case falls back to TypeName and UniqueID joined
                // by '-'.
                default:
                    _separator = "-";
                    AddDefaults(NameFields.TypeName, NameFields.UniqueID);
                    break;
            }
            // Hooked after AddDefaults, so seeding the defaults leaves _dirty false. Edits to a
            // field's own properties don't raise this event.
            Fields.CollectionChanged += (s, e) => _dirty = true;
        }

        private void AddDefaults(params NameFields[] fields)
        {
            foreach (var f in fields)
                Fields.Add(new NamingFieldData { FieldValue = f });
        }

        public void Clean()
        {
            _dirty = false;
        }

        public NamingConfiguration Clone()
        {
            // Built with forProject true, but its default fields are cleared next, so the flag has
            // no effect. The private fields are set directly to skip the setters' dirty marking.
            var clone = new NamingConfiguration(NamingType, true) { _useSeparator = _useSeparator, _separator = _separator };
            clone.Fields.Clear();
            foreach (var f in Fields)
                clone.Fields.Add(new NamingFieldData { FieldValue = f.FieldValue, FieldText = f.FieldText });
            // Copied after the list is rebuilt, since refilling the list marks the clone dirty.
            clone._dirty = _dirty;
            return clone;
        }
    }
}
