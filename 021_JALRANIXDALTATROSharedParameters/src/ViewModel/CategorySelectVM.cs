/*
 * Builds a checkable category tree for a selection dialog and filters it live. The constructor
 * takes a flat list of checkable categories, hangs each one under the entry whose Id equals its
 * Parent, starting from entries whose Parent is -1, and wraps the top level in a sorted, filtered
 * collection view. Search text, the hide-unchecked flag and the checked discipline options all
 * feed one filter, and changing any of them refreshes the view. After the dialog closes,
 * GetAllCheckedCategories walks the whole tree, nested levels included, and returns the categories
 * left checked.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;

/// <summary>
/// VM for selecting categories.
/// </summary>
public class CategorySelectVM : DialogCloser
{
    #region Private Properties
    /// <summary>
    /// Wraps only the top-level Categories collection, so its sort and filter are applied directly
    /// to root nodes.
    /// </summary>
    private readonly CollectionViewSource _categoryView;
    private Checkable<CategoryDisciplines> _selectedFilterItem;
    private string _search;
    private bool _hideUnchecked;
    #endregion Private Properties

    #region Public Properties
    /// <summary>
    /// List of all categories in a tree structure
    /// </summary>
    public ObservableCollection<Checkable<BicTreeItem>> Categories { get; }

    /// <summary>
    /// The shown categories
    /// </summary>
    public ICollectionView CategoryView => _categoryView.View;

    /// <summary>
    /// Shall "Show Instances" should be checked?
    /// </summary>
    public bool ShowTypeInstance { get; }

    /// <summary>
    /// Search string
    /// </summary>
    public string Search
    {
        get { return _search; }
        set
        {
            // Returning early on an equal value avoids a needless notification and a full filter
            // pass.
            if (_search == value) return;
            _search = value;
            OnPropertyChanged();
            // Refresh re-runs the filter lambda over every root item, which reads the new Search
            // value.
            CategoryView.Refresh();
        }
    }

    /// <summary>
    /// Hide categories not checked
    /// </summary>
    public bool HideUnchecked
    {
        get { return _hideUnchecked; }
        set
        {
            if (_hideUnchecked == value) return;
            _hideUnchecked = value;
            OnPropertyChanged();
            CategoryView.Refresh();
        }
    }

    /// <summary>
    /// List of all filter options
    /// </summary>
    public ObservableCollection<Checkable<CategoryDisciplines>> FilterOptions { get; }

    /// <summary>
    /// Current filter option
    /// </summary>
    public Checkable<CategoryDisciplines> SelectedFilterItem
    {
        get { return _selectedFilterItem; }
        set
        {
            // Changing the selected option does not refresh the view; only checking or unchecking
            // an option does.
            if (ReferenceEquals(_selectedFilterItem, value)) return;
            _selectedFilterItem = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Selected disciplines
    /// </summary>
    public List<CategoryDisciplines> SelectedDisciplines =>
        FilterOptions.Where(x => x.IsChecked).Select(x => x.Value).ToList();

    /// <summary>
    /// Cmd for OK button
    /// </summary>
    public ICommand CmdOk { get; }

    /// <summary>
    /// Cmd for cancel button
    /// </summary>
    public ICommand CmdCancel { get; }

    /// <summary>
    /// Title for a dialog
    /// </summary>
    public string DialogTitle => string.Format(CommonResources.Label_DialogTitleFormat,
        CommonResources.Application_Title_SPTR_Short);

    #endregion Public Properties

    #region Constructor
    public CategorySelectVM(IEnumerable<Checkable<BicData>> currentState, bool showTypeInstance)
    {
        ShowTypeInstance = showTypeInstance;
        Categories = new ObservableCollection<Checkable<BicTreeItem>>();
        FilterOptions = new ObservableCollection<Checkable<CategoryDisciplines>>();
        // Every enum value becomes an option and starts checked, so SelectedDisciplines initially
        // holds all disciplines.
        foreach (var type in Enum.GetValues(typeof(CategoryDisciplines)).Cast<CategoryDisciplines>())
        {
            var entry = new Checkable<CategoryDisciplines>(type) { IsChecked = true };
            // The handler is attached after IsChecked was set in the initializer, so it first
            // fires once the view below exists.
            entry.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName != nameof(Checkable<CategoryDisciplines>.IsChecked)) return;
                // SelectedDisciplines is computed on each read, so it must be announced by hand
                // whenever an option's check state changes.
                OnPropertyChanged($"SelectedDisciplines");
                CategoryView.Refresh();
            };
            FilterOptions.Add(entry);
        }

        // Materialised once so the recursive tree building does not re-enumerate the caller's
        // sequence.
        var allCategories = currentState.ToList();

        // An entry whose Parent is neither -1 nor any entry's Id never enters the tree, so it is
        // never shown or returned as checked.
        foreach (var root in allCategories.Where(x => x.Value.Parent == -1))
        {
            SortCategoriesToTree(allCategories, root, null);
        }
        _categoryView = new CollectionViewSource { Source = Categories };
        // The property path is resolved at runtime against each Checkable<BicTreeItem>, sorting
        // roots by their category's display name.
        _categoryView.SortDescriptions.Add(new SortDescription("Value.Category.DisplayName", ListSortDirection.Ascending));
        _categoryView.Filter += (sender, args) =>
        {
            //Field "Search" is store in tree item ("Categories.Value") and SelectedDisciplines store elsewhere,
            //therefore you can not use current item of a collection view (Categories) in the UserFilter.
            //You have to use the filter-args "Item" which contains the raw item of the associated collection.
            args.Accepted = args.Item is Checkable<BicTreeItem> item && CategoryFilterUtility.MeetsFilter(item,
                Search, HideUnchecked, SelectedDisciplines);
        };
        // First throws if CategoryDisciplines has no values.
        SelectedFilterItem = FilterOptions.First();

        CmdOk = new RelayCommand(_ => SendDialogClose(true));
        CmdCancel = new RelayCommand(_ => SendDialogClose(false));
    }
    #endregion Constructor

    #region Public Methods

    /// <summary>
    /// Flattens the tree depth-first, each root followed by its descendants, and keeps only the
    /// nodes whose check box is still set.
    /// </summary>
    public List<BicData> GetAllCheckedCategories()
    {
        return Categories.SelectMany(GetCategoriesRecursive)
            .Where(x => x.IsChecked)
            .Select(x => x.Value.Category)
            .ToList();
    }
    #endregion Public Methods

    #region Private Methods
    /// <summary>
    /// Example: an entry with Id 1 and Parent -1 becomes a root in Categories; an entry with Id 5
    /// and Parent 1 is then found by the scan below and added to that root's SubCategories.
    /// </summary>
    private void SortCategoriesToTree(IEnumerable<Checkable<BicData>> allCategories, Checkable<BicData> current, Checkable<BicTreeItem> parent)
    {
        // The tree node copies the input's check state; later checking in the dialog changes only
        // the node, not the passed-in entry.
        var subNode = new Checkable<BicTreeItem>(new BicTreeItem(current.Value, this)) { IsChecked = current.IsChecked };
        if (parent == null)
        {
            Categories.Add(subNode);
        }
        else
        {
            parent.Value.SubCategories.Add(subNode);
        }

        var allList = allCategories.ToList();
        foreach (var subCat in allList.Where(x => x.Value.Parent == current.Value.Id))
        {
            SortCategoriesToTree(allList, subCat, subNode);
        }
    }

    /// <summary>
    /// Returns the given node first, then its subtrees in order, so a leaf yields a list of one.
    /// </summary>
    private List<Checkable<BicTreeItem>> GetCategoriesRecursive(Checkable<BicTreeItem> parent)
    {
        var ret = new List<Checkable<BicTreeItem>> { parent };
        foreach (var category in parent.Value.SubCategories)
        {
            ret.AddRange(GetCategoriesRecursive(category));
        }
        return ret;
    }
    #endregion Private Methods

}
