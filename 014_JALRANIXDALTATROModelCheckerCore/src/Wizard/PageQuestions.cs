using System.Collections.ObjectModel;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    /// <summary>
    /// A page of answer buttons. The chosen option names the next page and carries its answer
    /// arguments on to it.
    /// </summary>
    public class PageQuestions : OptionPageVM
    {
        private Option _selectedOption;

        public ObservableCollection<Option> Options { get; } = new ObservableCollection<Option>();

        public Option SelectedOption
        {
            get => _selectedOption;
            set
            {
                if (_selectedOption == value)
                    return;
                _selectedOption = value;
                OnPropertyChanged(nameof(SelectedOption));
            }
        }

        public override void CompletePage()
        {
            OnCompletionEvent(SelectedOption?.NextPageId, SelectedOption?.AnswerArgs);
        }

        public override void Reset()
        {
            SelectedOption = null;
        }
    }

    /// <summary>
    /// Answer buttons under a text entry, such as the phase name above the phase status options.
    /// </summary>
    public class PageTextAndOptions : PageQuestions
    {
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
            }
        }

        public override void Reset()
        {
            base.Reset();
            Text = string.Empty;
        }
    }
}
