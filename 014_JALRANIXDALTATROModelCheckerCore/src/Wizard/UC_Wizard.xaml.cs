using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    /// <summary>
    /// User control suitable for hosting a wizard dialog. When added to a user control, one should add event handlers that
    /// listen to the Cancel, Back, and Finish events.
    /// </summary>
    public partial class UC_Wizard : System.Windows.Controls.UserControl
    {
        private readonly RoutedCommand _cmdCancel = new RoutedCommand();
        private readonly RoutedCommand _cmdBack = new RoutedCommand();
        private readonly RoutedCommand _cmdStartOver = new RoutedCommand();
        private readonly RoutedCommand _cmdFinish = new RoutedCommand();

        /// <summary>
        /// Creates a new instance of the UC_Wizard class.
        /// </summary>
        public UC_Wizard()
        {
			// This call is required by the designer.
			InitializeComponent();

			// Whether each command is available comes from the matching avail_ handler below.
			this.CommandBindings.Add(new CommandBinding(_cmdCancel, exec_Cancel, avail_Cancel));
            this.CommandBindings.Add(new CommandBinding(_cmdBack, exec_Back, avail_Back));
            this.CommandBindings.Add(new CommandBinding(_cmdStartOver, exec_StartOver, avail_StartOver));
            this.CommandBindings.Add(new CommandBinding(_cmdFinish, exec_Finish, avail_Finish));
            this.BtnGoBack.Command = _cmdBack;
            this.BtnStartOver.Command = _cmdStartOver;
            this.BtnFinish.Command = _cmdFinish;
            this.DataContextChanged += UC_Wizard_DataContextChanged;
        }

        private void UC_Wizard_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing from the old view model stops it from refreshing this control's
            // commands after it is replaced.
            if (e.OldValue is JALRANIX.DALTATRO.ModelChecker.Core.Wizard.WizardVM wizOld)
            {
                wizOld.ForceCommandRequery -= UC_Wizard_ForceCommandRequery;
            }

            if (e.NewValue is JALRANIX.DALTATRO.ModelChecker.Core.Wizard.WizardVM wizNew)
            {
                wizNew.ForceCommandRequery += UC_Wizard_ForceCommandRequery;
            }

            // Push the width to the current page
            PushSizeTo();
        }

        private void UC_Wizard_ForceCommandRequery(WizardVM sender)
        {
            // Dispatcher.Invoke lets the view model raise this from any thread.
            // InvalidateRequerySuggested makes WPF re-run the avail_ handlers, so the buttons
            // enable or disable.
            this.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        private void exec_Cancel(object sender, ExecutedRoutedEventArgs e)
        {
            // The exec_ handlers cast directly and assume the DataContext is a WizardVM.
            var wiz = (JALRANIX.DALTATRO.ModelChecker.Core.Wizard.WizardVM)this.DataContext;
            wiz.CancelWizard();
        }

        private void exec_Back(object sender, ExecutedRoutedEventArgs e)
        {
            var wiz = (JALRANIX.DALTATRO.ModelChecker.Core.Wizard.WizardVM)this.DataContext;
            wiz.GoBack();
        }

        private void exec_StartOver(object sender, ExecutedRoutedEventArgs e)
        {
            var wiz = (JALRANIX.DALTATRO.ModelChecker.Core.Wizard.WizardVM)this.DataContext;
            wiz.StartOver();
        }

        private void exec_Finish(object sender, ExecutedRoutedEventArgs e)
        {
            var wiz = (JALRANIX.DALTATRO.ModelChecker.Core.Wizard.WizardVM)this.DataContext;
            wiz.Finish();
        }

        private void avail_Cancel(object sender, CanExecuteRoutedEventArgs e)
        {
            // There is always a way back home, so cancel is always available
            e.CanExecute = true;
            e.Handled = true;
        }

        private void avail_Back(object sender, CanExecuteRoutedEventArgs e)
        {
            var wiz = this.DataContext as JALRANIX.DALTATRO.ModelChecker.Core.Wizard.WizardVM;
            // Back and start over are disabled on the page whose PageId is "START", and while no
            // wizard or page is set.
            e.CanExecute = wiz != null && wiz.CurrentPage != null && wiz.CurrentPage.PageId != "START"; 
            e.Handled = true;
        }

        private void avail_StartOver(object sender, CanExecuteRoutedEventArgs e)
        {
            var wiz = this.DataContext as JALRANIX.DALTATRO.ModelChecker.Core.Wizard.WizardVM;
            e.CanExecute = wiz != null && wiz.CurrentPage != null && wiz.CurrentPage.PageId != "START";
            e.Handled = true;
        }

        private void avail_Finish(object sender, CanExecuteRoutedEventArgs e)
        {
            var wiz = this.DataContext as JALRANIX.DALTATRO.ModelChecker.Core.Wizard.WizardVM;
            // Finish is only enabled on a PageDone page whose CanContinue is true.
            e.CanExecute = wiz != null
                && wiz.CurrentPage is JALRANIX.DALTATRO.ModelChecker.Core.Wizard.PageDone pd
                && pd.CanContinue;
            e.Handled = true;
        }

        private void ContentControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Children of the current page are stuck trying to get the full size of the page. That works fine except
            // for grids, which work out to be infinitely wide. So we push our known width down to the inner pages.
            var c = sender as System.Windows.Controls.ContentControl;
            if (c != null)
            {
                // Only OptionPageVM contexts receive the width.
                if (c.DataContext is JALRANIX.DALTATRO.ModelChecker.Core.Wizard.OptionPageVM page)
                {
                    // A zero width from a control that has not been measured yet is ignored, so
                    // the page keeps its last known width.
                    if (c.ActualWidth > 0.0)
                    {
                        page.FullWidth = c.ActualWidth;
                    }
                }
            }
        }

        private void PushSizeTo()
        {
            // Children of the current page are stuck trying to get the full size of the page. That works fine except
            // for grids, which work out to be infinitely wide. So we push our known width down to the inner pages.
            var wiz = this.DataContext as JALRANIX.DALTATRO.ModelChecker.Core.Wizard.WizardVM;
            if (wiz != null)
            {
                // Before the first layout ActualWidth is 0, so nothing is pushed then and
                // ContentControl_SizeChanged supplies the width later. Nothing is pushed
                // while CurrentPage is null.
                if (wiz.CurrentPage != null && Math.Abs(this.ActualWidth) > 0.00001)
                {
                    wiz.CurrentPage.FullWidth = this.ActualWidth;
                }
            }
        }
    }
}
