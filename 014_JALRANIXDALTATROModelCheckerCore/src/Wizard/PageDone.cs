/*
 * Final wizard page that collects a name and a description and shows a failure message unless that
 * is switched off. Continuing needs a non-empty Name, and completing raises Continue with an empty
 * next page id and no arguments.
 */
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public class PageDone : PageDataEntry
    {
        private string _name = string.Empty;
        private string _description = string.Empty;
        private string _failText = string.Empty;
        private bool _showFailText = true;

        public string Name 
        { 
            get => _name; 
            set 
            {
                if (_name == value)
                    return;
                _name = value;
                OnPropertyChanged(nameof(Name));
                // CanContinue depends on Name, so a change to CanContinue is announced as well.
                OnPropertyChanged(nameof(CanContinue));
            } 
        }
        public string Description { get => _description; set
            {
                if (_description == value)
                    return;
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public string FailText
        {
            get => _failText;
            set
            {
                if (_failText == value)
                    return;
                _failText = value;
                OnPropertyChanged(nameof(FailText));
            }
        }

        public bool ShowFailureText
        {
            get => _showFailText;
            set
            {
                if (_showFailText == value)
                    return;
                _showFailText = value;
                OnPropertyChanged(nameof(ShowFailureText));
            }
        }

        /// <summary>
        /// Whitespace counts as a name; only null or empty text blocks continuing.
        /// </summary>
        public override bool CanContinue => !string.IsNullOrEmpty(Name);

        public override void CompletePage()
        {
            OnCompletionEvent(string.Empty, null);
        }

        /// <summary>
        /// Only Name and Description are cleared, while FailText and ShowFailureText keep their
        /// values.
        /// </summary>
        public override void Reset()
        {
            Name = string.Empty;
            Description = string.Empty;
        }
    }
}
