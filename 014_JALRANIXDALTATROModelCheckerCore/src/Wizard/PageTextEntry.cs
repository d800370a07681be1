/*
 * Wizard page for one required text. The Text setter re-announces CanContinue, which needs only a
 * non-empty string. CompletePage always goes to NextPageId with no argument.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    /// <summary>
    /// A single text entry, such as a class name.
    /// </summary>
    public class PageTextEntry : PageDataEntry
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
                OnPropertyChanged(nameof(CanContinue));
            }
        }

        public override bool CanContinue => !string.IsNullOrEmpty(Text);

        public override void CompletePage()
        {
            OnCompletionEvent(NextPageId, null);
        }

        public override void Reset()
        {
            // Clearing through the setter turns CanContinue false and notifies bindings.
            Text = string.Empty;
        }
    }
}
