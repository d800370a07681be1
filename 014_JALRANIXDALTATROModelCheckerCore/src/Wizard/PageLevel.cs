/*
 * Wizard page for a level condition: a height value plus one comparison operator chosen from six
 * checkable items. The items behave like radio buttons because checking one unchecks the others
 * through the PropertyChanged handler, and every IsChecked change announces CanContinue again.
 * Completing moves to NextPageId or, in user-defined mode, to the user-defined page, with the page
 * itself passed as the arguments.
 */
using JALRANIX.DALTATRO.Common.API;
using Enums = JALRANIX.DALTATRO.ModelChecker.API.Enums;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public class PageLevel : PageDataEntry
    {
        private double _height;
        private bool _userDefined = false;

        public double LevelHeight
        {
            get => _height;
            set
            {
                if (_height == value)
                    return;
                _height = value;
                OnPropertyChanged(nameof(LevelHeight));
            }
        }

        /// <summary>
        /// Each item's Id is the Conditions value that its label stands for.
        /// </summary>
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
        public bool NotUserDefined => !_userDefined;

        public PageLevel()
        {
            Comparers = new ObservableCollection<ListItemVM>()
            {
                new ListItemVM()
                {
                    Value = MCResources.Label_Conditions_Equal,
                    Id = Enums.Conditions.Equals
                },
                new ListItemVM()
                {
                    Value = MCResources.Label_Conditions_Unequal,
                    Id = Enums.Conditions.NotEquals
                },
                new ListItemVM()
                {
                    Value = MCResources.Label_Conditions_Greater,
                    Id = Enums.Conditions.GreaterThan
                },
                new ListItemVM()
                {
                    Value = MCResources.Label_Conditions_Less,
                    Id = Enums.Conditions.LessThan
                },
                new ListItemVM()
                {
                    Value = MCResources.Label_Conditions_GreaterOrEqual,
                    Id = Enums.Conditions.GreaterThanOrEqual
                },
                new ListItemVM()
                {
                    Value = MCResources.Label_Conditions_LessOrEqual,
                    Id = Enums.Conditions.LessThanOrEqual
                }
            };

            // This subscription provides both the single-choice behaviour and the CanContinue
            // updates.
            foreach (ListItemVM itm in Comparers)
            {
                itm.PropertyChanged += li_PropertyChanged;
            }
        }

        private void li_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ListItemVM.IsChecked) ||
                !(sender is ListItemVM item))
                return;

            // Raised before the early return so that unchecking an item also updates CanContinue.
            OnPropertyChanged(nameof(CanContinue));

            if (!item.IsChecked)
                return;

            // Unchecking the others enters this handler again for each of them, but those calls
            // see IsChecked false and stop after updating CanContinue.
            foreach (ListItemVM itm in Comparers.Where(x => x != sender))
            {
                itm.IsChecked = false;
            }
        }

        /// <summary>
        /// True when any operator is checked; neither the height nor UserDefined takes part.
        /// </summary>
        public override bool CanContinue => Comparers.FirstOrDefault(x => x.IsChecked) != null;
        public override void CompletePage()
        {
            // In user-defined mode the next page id is the localized Label_PageName_UserDefined
            // text, so the receiver has to match pages by that same string.
            OnCompletionEvent(_userDefined ? MCResources.Label_PageName_UserDefined : NextPageId, _userDefined ? this : null);
        }

        public override void Reset()
        {
            // UserDefined keeps its value.
            LevelHeight = 0;
            foreach (ListItemVM itm in Comparers)
            {
                itm.IsChecked = false;
            }
        }
    }
}
