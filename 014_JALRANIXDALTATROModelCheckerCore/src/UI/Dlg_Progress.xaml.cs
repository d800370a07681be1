/*
 * Progress window with two bars and two text lines: one pair for the current step and one for
 * overall file progress. UpdateProgress may be called from a worker thread. Each value is passed
 * to the window's dispatcher through delegates bound to the controls' SetValue.
 */
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
    /// <summary>
    /// Interaction logic for Dlg_Progress.xaml
    /// </summary>
    public partial class Dlg_Progress : Window
    {
        /// <summary>
        /// Each delegate wraps one control's SetValue, so Dispatcher.Invoke can set a dependency
        /// property on the UI thread.
        /// </summary>
        private delegate void UpdateProgressBarDelegate(DependencyProperty dp, object value);
        private readonly UpdateProgressBarDelegate _updatePb;
        private delegate void UpdateCurrentStepDelegate(DependencyProperty dp, object value);
        private readonly UpdateCurrentStepDelegate _updateCs;
        private delegate void UpdateProgressBarOverallDelegate(DependencyProperty dp, object value);
        private readonly UpdateProgressBarOverallDelegate _updatePbOverall;
        private delegate void UpdateCurrentFileDelegate(DependencyProperty dp, object value);
        private readonly UpdateCurrentFileDelegate _updateCf;

        public Dlg_Progress()
        {
            InitializeComponent();
            _updatePb = new UpdateProgressBarDelegate(PbMain.SetValue);
            _updateCs = new UpdateCurrentStepDelegate(TBlCurrentStep.SetValue);
            _updatePbOverall = new UpdateProgressBarOverallDelegate(PbOverall.SetValue);
            _updateCf = new UpdateCurrentFileDelegate(TblCurrentFile.SetValue);
            Title = string.Format( CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_MC_Short);
        }

        /// <summary>
        /// Dispatcher.Invoke blocks the caller until each update has run at Background priority.
        /// The defaults mean skip: UpdateProgress(40, "Reading") sets the step bar and text but
        /// leaves the overall bar and file name unchanged. Only a filePct other than -1 and a
        /// non-empty curFile are applied.
        /// </summary>
        public void UpdateProgress(double stepPct, string curStep, double filePct = -1, string curFile = "")
        {

            Dispatcher?.Invoke(_updatePb, System.Windows.Threading.DispatcherPriority.Background, new object[] { ProgressBar.ValueProperty, stepPct });
            Dispatcher?.Invoke(_updateCs, System.Windows.Threading.DispatcherPriority.Background, new object[] { TextBlock.TextProperty, curStep });

            if (filePct != -1)
                Dispatcher?.Invoke(_updatePbOverall, System.Windows.Threading.DispatcherPriority.Background, new object[] { ProgressBar.ValueProperty, filePct });
            if (curFile != "")
                Dispatcher?.Invoke(_updateCf, System.Windows.Threading.DispatcherPriority.Background, new object[] { TextBlock.TextProperty, curFile });
        }


    }
}
