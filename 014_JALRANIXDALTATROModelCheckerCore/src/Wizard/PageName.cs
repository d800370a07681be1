/*
 * Wizard page for a name or number condition: text to compare plus one of four text operators.
 * IsNumber and ObjectType only shape the heading built in ComparerIntro. The comparer items behave
 * like radio buttons through their PropertyChanged handler, and changes to Text, UserDefined or
 * any IsChecked announce CanContinue again. Completing moves to NextPageId or, in user-defined
 * mode, to the user-defined page, with the page itself passed as the arguments.
 */
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public class PageName : PageDataEntry
    {
        private bool _isNumber;
        private bool _userDefined;
        private WizardEnums.NamingObjectTypes _objType;

        public bool IsNumber
        {
            get => _isNumber;
            set
            {
                if (_isNumber == value)
                    return;
                _isNumber = value;
                OnPropertyChanged(nameof(IsNumber));
                // ComparerIntro depends on this value, so text bound to it refreshes along with
                // it.
                OnPropertyChanged(nameof(ComparerIntro));
            }
        }

        public WizardEnums.NamingObjectTypes ObjectType
        {
            get => _objType;
            set
            {
                if (_objType == value)
                    return;
                _objType = value;
                OnPropertyChanged(nameof(ObjectType));
                OnPropertyChanged(nameof(ComparerIntro));
            }
        }

        /// <summary>
        /// Fills the intro format with two upper-cased parts: the Number or Name label, chosen by
        /// IsNumber, and then the display text of the object type.
        /// </summary>
        public string ComparerIntro =>
            string.Format(MCResources.Label_Wizard_NameIntro, IsNumber ? Common.API.Localization.CommonResources.Label_Number.ToUpper() : Common.API.Localization.CommonResources.Label_Name.ToUpper(), WizardEnums.GetNamingObjectTypeDisplay(ObjectType).ToUpper());

        public string FieldIntro => MCResources.Label_Wizard_FieldIntro;

        private string _text = string.Empty;

        public string Text
        {
            get => _text;
            set
            {
                if (_text == value)
                    return;
                _text = value;
                OnPropertyChanged(nameof(Text));
                // Text takes part in CanContinue, so that change is announced as well.
                OnPropertyChanged(nameof(CanContinue));
            }
        }
        public ObservableCollection<ListItemVM> Comparers { get; set; }

        public bool UserDefined
        {
            get => _userDefined;
            set
            {
                if (_userDefined == value)
                    return;
                _userDefined = value;
                OnPropertyChanged(nameof(UserDefined));
                OnPropertyChanged(nameof(NotUserDefined));
                OnPropertyChanged(nameof(CanContinue));
            }
        }
        /// <summary>
        /// Inverse of UserDefined, for bindings that need the opposite flag.
        /// </summary>
        public bool NotUserDefined => !_userDefined;

        public PageName()
        {
            Comparers = new ObservableCollection<ListItemVM>()
            {
                new ListItemVM()
                {
                    Value = MCResources.Label_PageName_Equal,
                    Id = Enums.Conditions.Equals
                },
                new ListItemVM()
                {
                    Value = MCResources.Label_PageName_Unequal,
                    Id = Enums.Conditions.NotEquals
                },
                new ListItemVM()
                {
                    Value = MCResources.Label_PageName_Contains,
                    Id = Enums.Conditions.Contains
                },
                new ListItemVM()
                {
                    Value = MCResources.Label_PageName_NotContain,
                    Id = Enums.Conditions.NotContains
                }
            };

            foreach (ListItemVM itm in Comparers)
            {
                itm.PropertyChanged += li_PropertyChanged;
            }
        }

        /// <summary>
        /// Uses the same single-choice logic as the level page: any IsChecked change updates
        /// CanContinue, and checking an item clears the others, whose own notifications return
        /// early.
        /// </summary>
        private void li_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ListItemVM.IsChecked) ||
                !(sender is ListItemVM item))
                return;

            OnPropertyChanged(nameof(CanContinue));

            if (!item.IsChecked)
                return;

            foreach (ListItemVM itm in Comparers.Where(x => x != sender))
            {
                itm.IsChecked = false;
            }
        }

        /// <summary>
        /// In user-defined mode an empty Text is allowed, but an operator still has to be checked.
        /// For example, with an empty Text and UserDefined false, Continue stays disabled even when
        /// an operator is checked.
        /// </summary>
        public override bool CanContinue => (UserDefined || !string.IsNullOrEmpty(Text)) && Comparers.FirstOrDefault(x => x.IsChecked) != null;

        public override void CompletePage()
        {
            // The user-defined page is addressed by the localized label text, and the page itself
            // is passed as the arguments.
            OnCompletionEvent(_userDefined ? MCResources.Label_PageName_UserDefined : NextPageId, _userDefined ? this : null);
        }

        /// <summary>
        /// Restores the defaults, with ObjectType set back to Option; UserDefined keeps its value.
        /// </summary>
        public override void Reset()
        {
            Text = string.Empty;
            foreach (ListItemVM itm in Comparers)
            {
                itm.IsChecked = false;
            }
            IsNumber = false;
            ObjectType = WizardEnums.NamingObjectTypes.Option;
        }
    }
}
