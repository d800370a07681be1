using System.Windows;
using System.Windows.Threading;

namespace JALRANIX.DALTATRO.Common.Core
{
    /// <summary>
    /// A modeless progress window for long synchronous jobs (percent 0 to 100).
    /// </summary>
    public partial class Dlg_Progress : Window
    {
        public Dlg_Progress(string title)
        {
            InitializeComponent();
            Title = title;
        }

        /// <summary>
        /// Invoked at Background priority so the window repaints while the caller keeps the thread busy.
        /// </summary>
        public void UpdateProgress(double percent, string description)
        {
            Dispatcher.Invoke(() =>
            {
                PbMain.Value = percent;
                TBlCurrentStep.Text = description;
            }, DispatcherPriority.Background);
        }
    }
}
