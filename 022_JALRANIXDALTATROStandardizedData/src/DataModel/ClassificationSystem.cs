using System;
using System.Collections.ObjectModel;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using System.Diagnostics;
using System.Linq;

namespace JALRANIX.DALTATRO.StandardizedData.API.DataModel
{
    /// <summary>
    /// Represents a classification system with associated entries and properties.
    /// </summary>
    [DebuggerDisplay("{Title}")]
    public class ClassificationSystem : NotifyBase
    {
        #region Private Fields
        /// <summary>
        /// Backing field for <see cref="Title"/>.
        /// <see cref="ClassificationSystem"/>
        /// </summary>
        private string _title = String.Empty;
        /// <summary>
        /// <see cref="Title"/>
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                // Skipping equal values stops PropertyChanged from firing when the title is
                // unchanged. String == compares by value, case-sensitive.
                if (_title == value) { return; }
                _title = value;
                OnPropertyChanged(nameof(Title));
                // ShowOmniClassValue is computed from Title and has no setter, so it must be
                // notified here. Without this, views bound to it keep showing the old result after
                // a rename.
                OnPropertyChanged(nameof(ShowOmniClassValue));
            }
        }

        /// <summary>
        /// Backing field for <see cref="Description"/>.
        /// <see cref="ClassificationSystem"/>
        /// </summary>
        private string _description = String.Empty;
        /// <summary>
        /// <see cref="Description"/>
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description == value) { return; }
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Backing field for <see cref="PublishVersion"/>.
        /// <see cref="ClassificationSystem"/>
        /// </summary>
        private string _version = String.Empty;
        /// <summary>
        /// <see cref="PublishVersion"/>
        /// </summary>
        public string PublishVersion
        {
            get { return _version; }
            set
            {
                if (_version == value) { return; }
                _version = value;
                OnPropertyChanged(nameof(PublishVersion));
            }
        }

        /// <summary>
        /// Backing field for <see cref="Function"/>.
        /// <see cref="ClassificationSystem"/>
        /// </summary>
        private Enums.SystemFunctions _function = Enums.SystemFunctions.Invalid;
        /// <summary>
        /// <see cref="Function"/>
        /// </summary>
        public Enums.SystemFunctions Function
        {
            get { return _function; }
            set
            {
                if (_function == value) { return; }
                _function = value;
                OnPropertyChanged(nameof(Function));
            }
        }

        /// <summary>
        /// Backing field for <see cref="ParameterNameNumber"/>.
        /// <see cref="ClassificationSystem"/>
        /// </summary>
        private string _paramNumber = String.Empty;
        /// <summary>
        /// <see cref="ParameterNameNumber"/>
        /// </summary>
        public string ParameterNameNumber
        {
            get { return _paramNumber; }
            set
            {
                if (_paramNumber == value) { return; }
                _paramNumber = value;
                OnPropertyChanged(nameof(ParameterNameNumber));
            }
        }

        /// <summary>
        /// Backing field for <see cref="ParameterNameDescription"/>.
        /// <see cref="ClassificationSystem"/>
        /// </summary>
        private string _paramDescription = String.Empty;
        /// <summary>
        /// <see cref="ParameterNameDescription"/>
        /// </summary>
        public string ParameterNameDescription
        {
            get { return _paramDescription; }
            set
            {
                if ( _paramDescription == value )
                {
                    return;
                }
                _paramDescription = value;
                OnPropertyChanged( nameof( ParameterNameDescription ) );
            }
        }

        /// <summary>
        /// Gets the category options of the classification system.
        /// </summary>
        public ObservableCollection<string> CategoryOptions { get; }
        #endregion

        /// <summary>
        /// Determines whether the OmniClass values should be shown, based on the system's title.
        /// </summary>
        public bool ShowOmniClassValue
        {
            // This is an exact, case-sensitive match against the resource strings. A title that
            // differs in case, spacing or language from the current resources yields false.
            get { return Title == CMResources.Name_OmniClass21 || Title == CMResources.Name_Uniformat; }
        }

        /// <summary>
        /// Gets the top-level entries of the classification system.
        /// </summary>
        public ObservableCollection<ValueEntry> TopLevelEntries { get; }

        /// <summary>
        /// Gets the all the entries of the classification system.
        /// </summary>
        public ObservableCollection<ValueEntry> AllEntries { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the Number entry is used as the parameter type name.
        /// </summary>
        public bool NumberIsTypeName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Description entry is used as the parameter type name.
        /// </summary>
        public bool DescriptionIsTypeName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClassificationSystem"/> class.
        /// </summary>
        public ClassificationSystem()
        {
            // The collections are created once and exposed get-only, so bindings always hold the
            // same instances. Callers fill them and cannot replace them, and none is ever null.
            AllEntries = new ObservableCollection<ValueEntry>();
            TopLevelEntries = new ObservableCollection<ValueEntry>();
            CategoryOptions = new ObservableCollection<string>();
        }

        /// <summary>
        /// Finds the entry with the specified <paramref name="key"/> in the classification system.
        /// </summary>
        /// <param name="key">The key of the entry.</param>
        /// <returns>The <see cref="ValueEntry"/> with the specified <paramref name="key"/>, or <see langword="null"/> if not found.</returns>
        public ValueEntry FindEntry(string key)
        {
            // This searches only the trees under TopLevelEntries, never AllEntries. Trees are
            // visited in order and the first match wins, so with duplicate keys the earliest one
            // in pre-order is returned. Select is lazy, so later trees are skipped once one
            // matches. No match or an empty TopLevelEntries gives null.
            return TopLevelEntries.Select(x => FindEntryByKey(key, x)).FirstOrDefault(x => x != null);
        }

        /// <summary>
        /// Finds the entry with the specified <paramref name="key"/> recursively in the <paramref name="parent"/> entry.
        /// </summary>
        /// <param name="key">The key of the entry.</param>
        /// <param name="parent">The parent entry.</param>
        /// <returns>The <see cref="ValueEntry"/> with the specified <paramref name="key"/>, or <see langword="null"/> if not found.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="parent"/> is null.</exception>
        private ValueEntry FindEntryByKey(string key, ValueEntry parent)
        {
            // A null in some Children collection reaches this check and throws rather than being
            // skipped.
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            // The parent is tested before its children, so an ancestor wins over a descendant with
            // the same key.
            if (parent.Key == key) return parent;
            // The lazy Select stops descending into further children once one subtree returns a
            // match. Recursion depth equals the depth of the tree.
            return parent.Children.Select(ent => FindEntryByKey(key, ent)).FirstOrDefault(entCh => entCh != null);
        }
    }
}
