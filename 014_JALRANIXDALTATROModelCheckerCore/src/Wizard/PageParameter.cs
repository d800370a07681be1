/*
 * View model for one wizard page that gathers a parameter name, a condition from Items, and an
 * optional value with its unit. Each setter returns early when the value is unchanged, so no
 * notification is raised for a no-op. Inputs that CanContinue reads also re-announce CanContinue,
 * which lets a bound Continue control re-evaluate. CompletePage sends the user either to the
 * user-defined page or to NextPageId, and Reset clears the entry fields through the same setters.
 */
using System.Collections.ObjectModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    /// <summary>
    /// Parameter comparison page: a parameter name, one condition from Items and, for conditions
    /// that need it, a value with its unit.
    /// </summary>
    public class PageParameter : PageDataEntry
    {
        private ListItemVM _selectedItem;
        private string _parameterName = string.Empty;
        private string _parameterValue = string.Empty;
        /// <summary>
        /// No initializer, so the unit starts at the enum's default value; Reset does not touch
        /// Unit or UserDefined, so both carry over to the next use of the page.
        /// </summary>
        private Units _unit;
        private UnitClasses _unitClass = UnitClasses.None;
        private bool _userDefined;

        public ObservableCollection<ListItemVM> Items { get; } = new ObservableCollection<ListItemVM>();

        public ListItemVM SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem == value)
                    return;
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
                // CanContinue is computed and has no setter, so every input it reads has to
                // announce it again; Unit and UnitClass skip this because CanContinue does not
                // read them.
                OnPropertyChanged(nameof(CanContinue));
            }
        }

        public string ParameterName
        {
            get => _parameterName;
            set
            {
                if (_parameterName == value)
                    return;
                _parameterName = value;
                OnPropertyChanged(nameof(ParameterName));
                OnPropertyChanged(nameof(CanContinue));
            }
        }

        public string ParameterValue
        {
            get => _parameterValue;
            set
            {
                if (_parameterValue == value)
                    return;
                _parameterValue = value;
                OnPropertyChanged(nameof(ParameterValue));
                // Example: when the selected condition has RequiresAdditionalData true and
                // UserDefined is false, clearing this value turns CanContinue from true to false.
                OnPropertyChanged(nameof(CanContinue));
            }
        }

        public Units Unit
        {
            get => _unit;
            set
            {
                if (_unit == value)
                    return;
                _unit = value;
                OnPropertyChanged(nameof(Unit));
            }
        }

        public UnitClasses UnitClass
        {
            get => _unitClass;
            set
            {
                if (_unitClass == value)
                    return;
                _unitClass = value;
                OnPropertyChanged(nameof(UnitClass));
            }
        }

        public bool UserDefined
        {
            get => _userDefined;
            set
            {
                if (_userDefined == value)
                    return;
                _userDefined = value;
                OnPropertyChanged(nameof(UserDefined));
                // NotUserDefined is derived from _userDefined and has no setter of its own, so it
                // is announced here; CanContinue is announced too because UserDefined true lifts
                // the value requirement.
                OnPropertyChanged(nameof(NotUserDefined));
                OnPropertyChanged(nameof(CanContinue));
            }
        }
        public bool NotUserDefined => !_userDefined;

        /// <summary>
        /// A name and a condition are always needed; a value only when the condition compares
        /// against one and the user will not define it later.
        /// </summary>
        public override bool CanContinue => SelectedItem != null && !string.IsNullOrEmpty(ParameterName) &&
                                            (UserDefined || !SelectedItem.RequiresAdditionalData || !string.IsNullOrEmpty(ParameterValue));

        /// <summary>
        /// With UserDefined true, the completion receives the Label_PageName_UserDefined resource
        /// string as the page id and this page as its argument; with false, it receives NextPageId
        /// and null.
        /// </summary>
        public override void CompletePage()
        {
            // As on PageName: user-defined mode goes to the user-defined page with this page as its
            // source.
            OnCompletionEvent(_userDefined ? MCResources.Label_PageName_UserDefined : NextPageId, _userDefined ? this : null);
        }

        /// <summary>
        /// Because this goes through the setters, each cleared field raises its notifications, and
        /// CanContinue ends up false since SelectedItem is null.
        /// </summary>
        public override void Reset()
        {
            SelectedItem = null;
            ParameterName = string.Empty;
            ParameterValue = string.Empty;
            UnitClass = UnitClasses.None;
        }
    }
}
