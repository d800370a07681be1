/*
 * View model for a filter page with one chosen value from Options and an is / is-not flag. Only
 * the selection decides CanContinue, so only SelectedItem re-announces it. IsYes starts true and
 * returns to true on Reset. CompletePage always goes to NextPageId with no argument.
 */
using System.Collections.ObjectModel;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    /// <summary>
    /// "Is" or "is not" one of the listed values. Clicking a value selects it and completes the
    /// page.
    /// </summary>
    public class PageYesNoFilter : PageDataEntry
    {
        private ListItemVM _selectedItem;
        /// <summary>
        /// Starts true (the "is" sense) and does not affect CanContinue, so its setter raises only
        /// its own notification.
        /// </summary>
        private bool _isYes = true;

        public ObservableCollection<ListItemVM> Options { get; } = new ObservableCollection<ListItemVM>();

        public ListItemVM SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem == value)
                    return;
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
                OnPropertyChanged(nameof(CanContinue));
            }
        }

        public bool IsYes
        {
            get => _isYes;
            set
            {
                if (_isYes == value)
                    return;
                _isYes = value;
                OnPropertyChanged(nameof(IsYes));
            }
        }

        public override bool CanContinue => SelectedItem != null;

        public override void CompletePage()
        {
            OnCompletionEvent(NextPageId, null);
        }

        public override void Reset()
        {
            SelectedItem = null;
            IsYes = true;
        }
    }
}
