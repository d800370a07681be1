/*
 * One node in a tree of classification values. Key and Description are fixed at construction, and
 * Children holds the sub-values. ShowApplied and IsExpanded are view state that raise
 * PropertyChanged only when their value actually changes.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.StandardizedData.API.DataModel
{
    /// <summary>
    /// One value of a classification system (number and description) with its child values.
    /// </summary>
    [DebuggerDisplay("{Key} {Description}")]
    public class ValueEntry : NotifyBase
    {
        public string Key { get; }

        public string Description { get; }

        public ObservableCollection<ValueEntry> Children { get; } = new ObservableCollection<ValueEntry>();

        private bool _showApplied;
        public bool ShowApplied
        {
            get => _showApplied;
            set
            {
                // Returning when the value is unchanged prevents a redundant PropertyChanged and
                // the UI refresh it would cause.
                if (_showApplied == value) return;
                _showApplied = value;
                OnPropertyChanged(nameof(ShowApplied));
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                if (_isExpanded == value) return;
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public ValueEntry(string key, string description)
        {
            // A null argument becomes an empty string, so Key and Description are never null; for
            // example, new ValueEntry(null, "X") has Key == "".
            Key = key ?? string.Empty;
            Description = description ?? string.Empty;
        }
    }
}
