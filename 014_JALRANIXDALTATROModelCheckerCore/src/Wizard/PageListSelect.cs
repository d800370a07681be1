/*
 * Wizard page that lists categories to check, with a discipline filter. The constructor builds one
 * ListItemVM for each SharedData category whose Parent is below zero, sorts them by localized
 * name, and tags each item with the filter groups it belongs to. A collection view over the items
 * shows only those that carry the selected tag, or all of them for All, and it is refreshed
 * whenever SelectedFilter changes. Checking any item enables continuing, and completing goes to
 * NextPageId with no arguments.
 */
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public class PageListSelect : PageDataEntry
    {
        private WizardEnums.CategoryFilters _filter;
        private readonly ICollectionView _viewSource;

        public ObservableCollection<ListItemVM> ListItems { get; }

        /// <summary>
        /// Builds one display string for each CategoryFilters value every time it is read;
        /// ConverterCategoryFilter turns a chosen string back into the value.
        /// </summary>
        public List<string> FilterOptions => ((WizardEnums.CategoryFilters[])System.Enum.GetValues(typeof(WizardEnums.CategoryFilters))).Cast<WizardEnums.CategoryFilters>().Select(WizardEnums.GetDisplayValue).ToList();

        public WizardEnums.CategoryFilters SelectedFilter
        {
            get => _filter;
            set
            {
                if (_filter == value)
                    return;
                _filter = value;
                OnPropertyChanged(nameof(SelectedFilter));
                // The filter predicate reads SelectedFilter, so the view has to be refreshed after
                // each change.
                _viewSource.Refresh();
            }
        }

        public ICollectionView FilteredView => _viewSource;

        /// <summary>
        /// Items hidden by the current filter count too, so an item checked under one filter still
        /// allows continuing after the filter is switched.
        /// </summary>
        public override bool CanContinue => ListItems.FirstOrDefault(x => x.IsChecked) != null;

        public PageListSelect()
        {
            ListItems = new ObservableCollection<ListItemVM>(); 

            foreach (Common.API.DataModel.BicData itm in SharedData.CategoryDataObjects.Where(x=>x.Parent < 0).OrderBy(x => x.LocalizedDisplayName))
            {
                var newItem = new ListItemVM
                {
                    Value = itm.LocalizedDisplayName,
                    Id = itm.BicEnumValue
                };

                // An item can collect several tags or none, and an item with no tag is visible
                // only under All.
                if (itm.Disciplines.Contains(Common.API.Enums.CategoryDisciplines.ARCHITECTURAL))
                    newItem.FilterData.Add(WizardEnums.CategoryFilters.Architectural);

                if (itm.Disciplines.Contains(Common.API.Enums.CategoryDisciplines.STRUCTURAL))
                    newItem.FilterData.Add(WizardEnums.CategoryFilters.Structural);

                // Electrical, HVAC and piping all fall under the single MEP tag, which is added
                // once even when several of them match.
                if (itm.Disciplines.Contains(Common.API.Enums.CategoryDisciplines.ELECTRICAL) ||
                    itm.Disciplines.Contains(Common.API.Enums.CategoryDisciplines.HVAC) ||
                    itm.Disciplines.Contains(Common.API.Enums.CategoryDisciplines.PIPING))
                    newItem.FilterData.Add(WizardEnums.CategoryFilters.MEP);

                if (itm.IsAnnotative)
                    newItem.FilterData.Add(WizardEnums.CategoryFilters.Annotative);

                if (itm.IsDatum)
                    newItem.FilterData.Add(WizardEnums.CategoryFilters.Datum);

                if (itm.IsView)
                    newItem.FilterData.Add(WizardEnums.CategoryFilters.View);

                newItem.PropertyChanged += itm_PropertyChanged;

                ListItems.Add(newItem);
            }

            // GetDefaultView returns the collection's shared default view, so this filter applies
            // to every binding that uses the default view of ListItems.
            _viewSource = CollectionViewSource.GetDefaultView(ListItems);
            _viewSource.Filter = x =>
            {
                if (!(x is ListItemVM item))
                    return false;
                if (SelectedFilter == WizardEnums.CategoryFilters.All)
                    return true;
                return item.FilterData.Contains(SelectedFilter);
            };
        }

        private void itm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ListItemVM.IsChecked))
                OnPropertyChanged(nameof(CanContinue));
        }

        public override void CompletePage()
        {
            OnCompletionEvent(NextPageId, null);
        }

        /// <summary>
        /// Only the checks are cleared, and SelectedFilter keeps its value.
        /// </summary>
        public override void Reset()
        {
            foreach (ListItemVM item in ListItems)
            {
                item.IsChecked = false;
            }
        }
    }
}
