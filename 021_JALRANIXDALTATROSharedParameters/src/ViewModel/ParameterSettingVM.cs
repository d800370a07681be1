/*
 * Wraps one ParameterSetting as an editable Assign row. Instance and AlignGroups are nullable, so
 * a row can show no choice yet. A non-null choice is written through to the setting, while null
 * leaves the setting's last value in place. Categories are edited as a comma-separated string,
 * checked against the full category list and the chosen binding kind. Changes on the setting or
 * its category collection are re-raised so the view stays current.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.SharedParameters.API.Localization;

namespace JALRANIX.DALTATRO.SharedParameters.Core.ViewModel
{
    public class ParameterSettingVM : NotifyBase
    {
        private readonly ParameterSetting _setting;
        private bool? _instance;
        private bool? _alignGroups;
        private string _categoryString;
        private readonly List<BicData> _allCategories;
        private readonly bool _allowVaryByGroup;

        public SharedParameterData Parameter => _setting.Parameter;

        public ParameterSetting Setting => _setting;

        public bool? Instance
        {
            get => _instance;
            set
            {
                if (_instance == value) return;

                _instance = value;
                if(value.HasValue) _setting.Instance = value.Value;
                // Choosing type forces AlignGroups to true, and AllowGroupVariation is refreshed
                // because it depends on Instance.
                if(value == false) AlignGroups = true;

                OnPropertyChanged(nameof(Instance));
                OnPropertyChanged(nameof(AllowGroupVariation));
            }
        }
        public RevitParameterGroupData RevitParameterGroup
        {
            get => _setting.RevitParameterGroup;
            set => _setting.RevitParameterGroup = value;
        }
        public bool? AlignGroups
        {
            get => _alignGroups;
            set
            {
                if (_alignGroups == value) return;

                _alignGroups = value;
                if(value.HasValue) _setting.AlignGroups = value.Value;

                OnPropertyChanged(nameof(AlignGroups));
            }
        }
        public ObservableCollection<BicData> Categories => _setting.Categories;
        public string CategoryString
        {
            // Built from Categories, not from the last typed text, so names dropped by the setter
            // disappear from the display.
            get => string.Join(", ", Categories.Select(x => x.DisplayName));
            set
            {
                // Compared with the last entered text, so re-entering the same string is ignored
                // even if Categories changed since.
                if (_categoryString == value) return;

                _categoryString = value;
                List<BicData> validated = ValidateCategoryString(_categoryString);
                Categories.Clear();
                foreach (BicData bic in validated) Categories.Add(bic);

                OnPropertyChanged(nameof(CategoryString));
            }
        }

        public bool HasCategories => Categories.Any();
        /// <summary>
        /// False when the data type forbids group variation or Instance is false; an unset Instance
        /// still allows it.
        /// </summary>
        public bool AllowGroupVariation => _allowVaryByGroup && Instance != false;

        public List<bool?> BooleanOptions { get; } = new List<bool?>
        {
            true,
            false
        };

        public ParameterSettingVM(ParameterSetting setting, List<BicData> allCategories, bool overrideNullableValues, bool dataTypeAllowsGroupVariation)
        {
            _setting = setting ?? throw new ArgumentNullException(nameof(setting));
            _allCategories = allCategories ?? throw new ArgumentNullException(nameof(allCategories));
            _allowVaryByGroup = dataTypeAllowsGroupVariation;

            // Setting notifications are forwarded under the same names, so the pass-through
            // properties update too.
            _setting.PropertyChanged += (sender, args) => OnPropertyChanged(args.PropertyName);
            _setting.Categories.CollectionChanged += (sender, args) =>
            {
                OnPropertyChanged(nameof(CategoryString));
                OnPropertyChanged(nameof(HasCategories));
            };

            if (overrideNullableValues)
            {
                // AlignGroups is assigned before Instance, so a stored Instance of false then
                // forces AlignGroups to true through the Instance setter.
                AlignGroups = setting.AlignGroups;
                Instance = setting.Instance;
            }

            // Applied last, so it wins over any stored value.
            if (!dataTypeAllowsGroupVariation) AlignGroups = true;
        }


        private List<BicData> ValidateCategoryString(string s)
        {
            if (s == null) return new List<BicData>();

            IEnumerable<string> split = s.Split(',').Select(x => x.Trim());
            List<BicData> valid = new List<BicData>();
            List<string> invalid = new List<string>();

            foreach (string categoryName in split)
            {
                BicData bic = _allCategories.FirstOrDefault(x => x.DisplayName == categoryName);
                // Names are matched exactly after trimming. A category is rejected if it is
                // unknown, does not allow bound parameters, or cannot bind as the chosen kind;
                // with Instance unset, neither binding check applies. Example: with Instance true,
                // a category that is only type-bind capable is rejected.
                if (bic == null || !bic.AllowBoundParameters || Instance == true && !bic.InstanceBindCapable || Instance == false && !bic.TypeBindCapable)
                {
                    invalid.Add(categoryName);
                    continue;
                }
                valid.Add(bic);
            }

            // All rejected names are reported in one message; the valid ones are still applied.
            if (invalid.Any())
            {
                AutodeskMessagebox.Show(
                    CommonResources.Application_Title_SPTR_Short,
                    SharedParametersResources.Warning_InvalidCategoriesTitle,
                    string.Format(SharedParametersResources.Warning_InvalidCategoriesDetail, string.Join(", ", invalid)),
                    icon:AutodeskMessagebox.AutodeskMessageboxImages.Information,
                    defaultResult: AutodeskMessagebox.AutodeskMessageboxResults.Ok,
                    closeResult: AutodeskMessagebox.AutodeskMessageboxResults.Ok);
            }
            
            return valid;
        }
    }
}
