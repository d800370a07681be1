/*
 * Tree node for a category with checkable subcategories, plus the static filter its subcategory
 * view uses. Each node listens to the CategorySelectVM's PropertyChanged and refreshes its sorted,
 * filtered subcategory view when the search text, the selected disciplines or the hide-unchecked
 * flag changes. The filter calls CategoryFilterUtility.MeetsFilter, which tests checked state,
 * discipline and search text in that order.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace JALRANIX.DALTATRO.SharedParameters.Core.ViewModel
{
    public class BicTreeItem : NotifyBase
    {
        private bool _expanded;
        private readonly CollectionViewSource _subCategoryView;

        public BicData Category { get; }

        public bool IsExpanded
        {
            get => _expanded;
            set
            {
                // PropertyChanged is raised only when the value actually changes.
                if (_expanded == value)
                    return;
                _expanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public ObservableCollection<Checkable<BicTreeItem>> SubCategories { get; }

        public ICollectionView SubCategoryView => _subCategoryView.View;

        public BicTreeItem(BicData category, CategorySelectVM vm)
        {
            if (vm == null) throw new ArgumentNullException(nameof(vm));
            Category = category ?? throw new ArgumentNullException(nameof(category));

            SubCategories = new ObservableCollection<Checkable<BicTreeItem>>();
            vm.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(CategorySelectVM.Search)
                    || args.PropertyName == nameof(CategorySelectVM.SelectedDisciplines)
                    || args.PropertyName == nameof(CategorySelectVM.HideUnchecked))
                {
                    SubCategoryView.Refresh();
                }
            };
            _subCategoryView = new CollectionViewSource { Source = SubCategories };
            // The nameof pieces join to "Value.Category.DisplayName", so subcategories sort
            // ascending by their wrapped category's display name.
            _subCategoryView.SortDescriptions.Add(new SortDescription(nameof(Checkable<BicTreeItem>.Value) +
                                                                      "." + nameof(Category) +
                                                                      "." + nameof(Category.DisplayName),
                ListSortDirection.Ascending));
            _subCategoryView.Filter += (sender, args) =>
            {
                // The vm's current values are read on each evaluation, so Refresh is all that is
                // needed to apply new criteria.
                args.Accepted = args.Item is Checkable<BicTreeItem> item
                                && CategoryFilterUtility.MeetsFilter(item,
                                    vm.Search,
                                    vm.HideUnchecked,
                                    vm.SelectedDisciplines);
            };
        }
    }

    public static class CategoryFilterUtility
    {
        /// <summary>
        /// The checked-state and search tests look only one level down, at direct subcategories.
        /// The discipline test recurses through all descendants. An empty discipline list rejects
        /// every item.
        /// </summary>
        public static bool MeetsFilter(Checkable<BicTreeItem> item,
                                       string search,
                                       bool hideUnchecked,
                                       IEnumerable<CategoryDisciplines> disciplines)
        {
            if (hideUnchecked)
            {
                // With hide-unchecked on, an item is hidden only when it and all of its direct
                // subcategories are unchecked.
                if (!item.IsChecked && item.Value.SubCategories.All(x => !x.IsChecked))
                {
                    return false;
                }
            }

            if (!PassesDisciplineCategory(disciplines.ToList(), item))
                return false;

            // A blank search passes everything. Otherwise the match is a case-insensitive
            // substring test, so "wall" matches "Walls".
            return string.IsNullOrWhiteSpace(search)
                   || item.Value.Category.DisplayName.ToUpperInvariant().Contains(search.ToUpperInvariant())
                   || item.Value.SubCategories.Any(x => x.Value.Category.DisplayName.ToUpperInvariant().Contains(search.ToUpperInvariant()));
        }

        private static bool PassesDisciplineCategory(List<CategoryDisciplines> supportedDisciplines,
                                                     Checkable<BicTreeItem> category)
        {
            // A node passes if its own category has any listed discipline, or if any subcategory
            // at any depth does.
            return category.Value.Category.Disciplines.Any(supportedDisciplines.Contains)
                   || category.Value.SubCategories.Any(x => PassesDisciplineCategory(supportedDisciplines, x));
        }
    }
}
