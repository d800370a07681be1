/*
 * Bindable row used by the wizard's list and comparer pages. Each setter ignores an unchanged
 * value, and otherwise stores it and raises PropertyChanged for that property. Pages subscribe to
 * these notifications, chiefly those for IsChecked, to recompute whether they can continue and to
 * keep a choice exclusive, while FilterData carries the tags that a page's view filter tests.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Enums;
using System.Collections.Generic;
using System.ComponentModel;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public class ListItemVM : NotifyBase
    {
        private string _value = string.Empty;
        private object _id;
        public string Value
        {
            get => _value;
            set
            {
                if (_value == value)
                    return;
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        [Localizable(false)]
        public object Id
        {
            get => _id;
            set
            {
                // Id is compared by reference, so assigning a freshly boxed value equal to the
                // current one still counts as a change and raises a notification.
                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value)
                    return;
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        private bool _requires;
        public bool RequiresAdditionalData
        {
            get => _requires;
            set
            {
                if (_requires == value)
                    return;
                _requires = value;
                OnPropertyChanged(nameof(RequiresAdditionalData));
            }
        }

        /// <summary>
        /// Created empty in the constructor so that callers can add tags without a null check;
        /// adding to the list raises no notification.
        /// </summary>
        public List<object> FilterData { get; set; } 

        public ListItemVM()
        {
            FilterData = new List<object>();
        }
    }
}
