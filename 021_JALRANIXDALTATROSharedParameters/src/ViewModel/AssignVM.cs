/*
 * View model for assigning parameter settings. It holds the parameter list, the group and category
 * choices, and the current multi-selection. When a parameter is added to Parameters, its
 * PropertyChanged is hooked, so edits to Instance, RevitParameterGroup or AlignGroups on a
 * selected parameter are copied to the other selected parameters. The category command opens a
 * selection dialog, either for the clicked parameter alone or for the whole selection when it
 * contains that parameter. After Instance changes or categories are set, categories that cannot
 * bind in the chosen instance or type mode are removed and listed in one warning.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.SharedParameters.Core.UI;

namespace JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;

public class AssignVM : NotifyBase
{
    #region Fields

    /// <summary>
    /// Set while a change is being copied to the other selected parameters. The PropertyChanged
    /// events raised by those copies then return early instead of copying the value back again.
    /// </summary>
    private bool _suppressParameterChanges;

    #endregion Fields

    public ObservableCollection<ParameterSettingVM> Parameters { get; }

    public ObservableCollection<RevitParameterGroupData> GroupOptions { get; }

    public ObservableCollection<ParameterSettingVM> SelectedParameters { get; }

    public ObservableCollection<BicData> CategoryOptions { get; }

    /// <summary>
    /// True when at least one parameter's definition has a non-blank description. False when
    /// Parameters is empty.
    /// </summary>
    public bool HasDescriptions =>
        Parameters.Select(x => x.Setting.Parameter).Any(x => !string.IsNullOrWhiteSpace(x.Description));

    public ICommand CmdSetCategories { get; }

    public AssignVM(IRevitParameterGroupService revitParameterGroupService,
                    IBuiltInCategoryRepository builtCategoryRepository)
    {
        if (revitParameterGroupService == null) throw new ArgumentNullException(nameof(revitParameterGroupService));
        if (builtCategoryRepository == null) throw new ArgumentNullException(nameof(builtCategoryRepository));

        GroupOptions = new ObservableCollection<RevitParameterGroupData>(
            revitParameterGroupService.GetAllUserVisibleGroups().OrderBy(x => x.DisplayName));
        Parameters = new ObservableCollection<ParameterSettingVM>();
        SelectedParameters = new ObservableCollection<ParameterSettingVM>();
        CategoryOptions = [];
        // Only categories that allow bound parameters are offered anywhere in this view model.
        builtCategoryRepository.GetAllBuiltInCategories().Where(x => x.AllowBoundParameters).ToList().ForEach(c =>
        {
            CategoryOptions.Add(c);
        });

        // Any command parameter that is not a ParameterSettingVM, including null, is ignored.
        CmdSetCategories = new RelayCommand(parameter =>
        {
            if (!(parameter is ParameterSettingVM setting))
                return;

            SetCategories(setting);
        });

        Parameters.CollectionChanged += (sender, args) =>
        {
            // NewItems is null for removals and resets, so only added items get subscribed.
            if (args.NewItems == null || args.NewItems.Count <= 0)
                return;

            foreach (var newItem in args.NewItems.OfType<ParameterSettingVM>())
            {
                newItem.PropertyChanged += ParameterPropertyChange;
            }
        };
    }

    private void ParameterPropertyChange(object sender, PropertyChangedEventArgs e)
    {
        if (!(sender is ParameterSettingVM vm))
            return;
        if (_suppressParameterChanges)
            return;

        // Propagation applies only when the edited parameter is part of the multi-selection. An
        // unselected parameter is validated on its own.
        if (SelectedParameters.Contains(vm))
        {
            _suppressParameterChanges = true;
            var others = SelectedParameters.Where(x => x != vm);
            foreach (var parameter in others)
            {
                switch (e.PropertyName)
                {
                    case nameof(ParameterSettingVM.Instance):
                    {
                        parameter.Instance = vm.Instance;
                        break;
                    }
                    case nameof(ParameterSettingVM.RevitParameterGroup):
                    {
                        parameter.RevitParameterGroup = vm.RevitParameterGroup;
                        break;
                    }
                    // AlignGroups is copied only to parameters that allow group variation. The
                    // others keep their own value.
                    case nameof(ParameterSettingVM.AlignGroups):
                    {
                        if (parameter.AllowGroupVariation)
                            parameter.AlignGroups = vm.AlignGroups;
                        break;
                    }
                }
            }

            // Validation runs once over the whole selection, after the new Instance value has
            // reached every selected parameter.
            if (e.PropertyName == nameof(ParameterSettingVM.Instance))
                ValidateInstanceSettingWithCategories(SelectedParameters);

            _suppressParameterChanges = false;
        }
        else
        {
            if (e.PropertyName == nameof(ParameterSettingVM.Instance))
                ValidateInstanceSettingWithCategories([vm]);
        }
    }

    private void ValidateInstanceSettingWithCategories(IEnumerable<ParameterSettingVM> settings)
    {
        var removedCategories = new List<KeyValuePair<string, string>>();
        foreach (var setting in settings)
        {
            // Categories to drop are collected here and removed after the loop over
            // setting.Categories, because standard .NET collections throw if they are changed
            // during enumeration. When Instance is null, nothing is removed.
            var removedCategory = new List<BicData>();

            foreach (var category in setting.Categories)
            {
                if (setting.Instance is true && !category.InstanceBindCapable)
                    removedCategory.Add(category);

                if (setting.Instance is false && !category.TypeBindCapable)
                    removedCategory.Add(category);
            }
            if (removedCategory.Any())
            {
                removedCategory.ForEach(c => setting.Categories.Remove(c));
                // One entry per parameter, for example "Width: Doors, Windows". The entries are
                // joined one per line into the warning text.
                removedCategories.Add(new KeyValuePair<string, string>(
                    setting.Parameter.Name, 
                    string.Join(", ", removedCategory.Select(x => x.DisplayName))));
            }
        }

        if (removedCategories.Any())
        {
            AutodeskMessagebox.Show(CommonResources.Application_Title_SPTR_Short,
                CommonResources.Warning_CategoriesRemovedTitle,
                string.Format(CommonResources.Warning_CategoriesRemovedDetail,
                string.Join("\n", removedCategories.Select(x => $"{x.Key}: {x.Value}"))));
        }
    }

    private void SetCategories(ParameterSettingVM parameter)
    {
        // If the clicked parameter is selected, the dialog edits every selected parameter.
        // Otherwise it edits only the clicked one.
        var relevantParameters = SelectedParameters.Contains(parameter)
            ? SelectedParameters.ToList()
            : [parameter];

        // A category starts checked only if every relevant parameter already has it, matched by
        // Id. For example, parameters holding {A, B} and {B} start with only B checked.
        var checkedCategoryIds = CategoryOptions
            .Where(x => relevantParameters.All(p => p.Categories.Select(c => c.Id).Contains(x.Id)))
            .Select(x => x.Id);

        // If any parameter has no instance or type choice yet, categories of both binding kinds
        // are shown.
        var askInstanceType = relevantParameters.Any(x => !x.Instance.HasValue);
        bool showInstanceBindableCategories = relevantParameters.Any(x => x.Instance == true) || askInstanceType;
        bool showTypeBindableCategories = relevantParameters.Any(x => x.Instance == false) || askInstanceType;

        // The second argument is true whenever both instance-bindable and type-bindable categories
        // are listed. That happens when some mode is unset or when the selection mixes instance
        // and type parameters.
        var vm = new CategorySelectVM(
            CategoryOptions.Where(x =>
                (showInstanceBindableCategories && x.InstanceBindCapable)
                || (showTypeBindableCategories && x.TypeBindCapable)).Select(
                x => new Checkable<BicData>(x)
                {
                    IsChecked = checkedCategoryIds.Contains(x.Id),
                }), askInstanceType || (showTypeBindableCategories && showInstanceBindableCategories));

        var dlg = new Dlg_CategorySelect(vm);
        // Cancelling the dialog leaves all categories unchanged.
        if (dlg.ShowDialog() != true)
            return;

        var checkedCategories = vm.GetAllCheckedCategories();
        // Every relevant parameter gets the same checked set, so a category unchecked in the
        // dialog is dropped from all of them.
        foreach (var relevantParameter in relevantParameters)
        {
            relevantParameter.Categories.Clear();
            foreach (var category in checkedCategories)
            {
                relevantParameter.Categories.Add(category);
            }
        }

        // With a mixed selection, the chosen set can include categories that only one binding mode
        // supports. Those are stripped from the parameters that cannot use them and reported.
        ValidateInstanceSettingWithCategories(relevantParameters);
    }
}
