using System;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;

namespace JALRANIX.DALTATRO.StandardizedData.Core.ViewModel
{
    /// <summary>
    /// One classification system as shown in the manager, with the value picked in it.
    /// </summary>
    public class ClassificationSystemVM : NotifyBase
    {
        public ClassificationSystem System { get; }

        private ValueEntry _selectedValue;
        public ValueEntry SelectedValue
        {
            get => _selectedValue;
            set
            {
                if (_selectedValue == value) return;
                _selectedValue = value;
                OnPropertyChanged(nameof(SelectedValue));
            }
        }

        private string _categoryFilter;
        /// <summary>
        /// The Revit category the values are meant for, or the "any" text.
        /// </summary>
        public string CategoryFilter
        {
            get => _categoryFilter;
            set
            {
                if (_categoryFilter == value) return;
                _categoryFilter = value;
                OnPropertyChanged(nameof(CategoryFilter));
            }
        }

        public bool ShowCategoryFilter => System.CategoryOptions.Any();

        public ClassificationSystemVM(ClassificationSystem system)
        {
            System = system ?? throw new ArgumentNullException(nameof(system));
        }
    }
}
