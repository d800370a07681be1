/*
 * View model where the check author names the field shown to the person running the check, sets an
 * optional default and picks the required value type from ParameterTypes. FieldName is required,
 * so its setter re-announces CanContinue; DefaultValue is optional and does not. The page that
 * routed here is stored through SetSourcePage. CompletePage goes to NextPageId with no argument.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    /// <summary>
    /// Lets the user leave a filter value open for the person running the check: the field title,
    /// a default value and the type the value must have. The filter itself comes from SourcePage.
    /// </summary>
    public class PageUserDefined : PageDataEntry
    {
        private string _fieldName = string.Empty;
        private string _defaultValue = string.Empty;
        /// <summary>
        /// There is no property setter, so SetSourcePage is the only way to set this; it also
        /// raises the SourcePage change notification.
        /// </summary>
        private OptionPageVM _sourcePage;

        public string FieldName
        {
            get => _fieldName;
            set
            {
                if (_fieldName == value)
                    return;
                _fieldName = value;
                OnPropertyChanged(nameof(FieldName));
                OnPropertyChanged(nameof(CanContinue));
            }
        }

        public string DefaultValue
        {
            get => _defaultValue;
            set
            {
                if (_defaultValue == value)
                    return;
                _defaultValue = value;
                OnPropertyChanged(nameof(DefaultValue));
            }
        }

        /// <summary>
        /// One item per ValidationTypes value; exactly one is checked.
        /// </summary>
        public ObservableCollection<ListItemVM> ParameterTypes { get; }

        public OptionPageVM SourcePage => _sourcePage;

        public PageUserDefined()
        {
            // None (text) is checked from the start, so at first CanContinue depends only on
            // FieldName. Reset re-checks index 0, so the None item has to stay first in this list.
            ParameterTypes = new ObservableCollection<ListItemVM>
            {
                new ListItemVM { Id = ValidationTypes.None, Value = MCResources.Wizard_Parameter_DataValidation_TextLabel, IsChecked = true },
                new ListItemVM { Id = ValidationTypes.Number, Value = MCResources.Wizard_Parameter_DataValidation_NumericLabel },
                new ListItemVM { Id = ValidationTypes.Length, Value = MCResources.Wizard_Parameter_DataValidation_MeasurementLabel },
                new ListItemVM { Id = ValidationTypes.Integer, Value = MCResources.Wizard_Parameter_DataValidation_IntLabel },
                new ListItemVM { Id = ValidationTypes.YesNo, Value = MCResources.Wizard_Parameter_DataValidation_YesNoLabel }
            };
        }

        public void SetSourcePage(OptionPageVM page)
        {
            _sourcePage = page;
            OnPropertyChanged(nameof(SourcePage));
        }

        /// <summary>
        /// CanContinue reads IsChecked on the items, but within this class only the FieldName
        /// setter re-announces CanContinue.
        /// </summary>
        public override bool CanContinue => !string.IsNullOrEmpty(FieldName) && ParameterTypes.Any(x => x.IsChecked);

        public override void CompletePage()
        {
            OnCompletionEvent(NextPageId, null);
        }

        public override void Reset()
        {
            // SourcePage is not cleared here; it keeps the page set by the last SetSourcePage
            // call.
            FieldName = string.Empty;
            DefaultValue = string.Empty;
            foreach (var item in ParameterTypes)
            {
                // Checks the first item and unchecks the rest. Example: with Number checked, Reset
                // leaves only None (text) checked, so the exactly-one rule still holds.
                item.IsChecked = item == ParameterTypes[0];
            }
        }
    }
}
