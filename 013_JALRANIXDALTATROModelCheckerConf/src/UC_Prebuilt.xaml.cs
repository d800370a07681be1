/*
 * Swaps a list of prebuilt checks and an options panel by sliding them sideways whenever the view
 * model's ShowPrebuiltEdit changes. On each DataContext change the PropertyChanged subscription
 * moves from the old ConfiguratorVM to the new one. The property handler places the incoming panel
 * at its starting offset, shows it, animates both panels' X offsets for 0.25 seconds and collapses
 * the outgoing panel when its animation ends. The add button passes the PrebuiltCheck bound to the
 * clicked button to vm.NewPrebuilt.
 */
using JALRANIX.DALTATRO.Common.Core;
using System;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
    /// <summary>
    /// Interaction logic for UC_Prebuilt.xaml
    /// </summary>
    public partial class UC_Prebuilt : UserControl
    {
        public UC_Prebuilt()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(UC_Prebuilt_DataContextChanged);
        }

        private void UC_Prebuilt_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing means a replaced view model no longer animates this control and no
            // longer holds a reference to it through the event.
            if (e.OldValue is ConfiguratorVM oldVM)
                oldVM.PropertyChanged -= CfNew_PropertyChanged;

            if (e.NewValue is ConfiguratorVM newVM)
                newVM.PropertyChanged += CfNew_PropertyChanged;
        }

        private void CfNew_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ConfiguratorVM.ShowPrebuiltEdit))
                return;

            var vm = this.DataContext as ConfiguratorVM;
            if (vm == null)
                return;

            // The names are crossed: animSlideOut drives the options panel and animSlideIn drives
            // the main list. With a 400-wide GdWindow and ShowPrebuiltEdit true, the options panel
            // goes to 0 and the list to -400; when it is false, the options panel goes to 400 and
            // the list to 0.
            var animSlideOut = new DoubleAnimation()
            {
                To = vm.ShowPrebuiltEdit ? 0d : GdWindow.ActualWidth,
                Duration = TimeSpan.FromSeconds(0.25),
                EasingFunction = new QuadraticEase()
                { EasingMode = EasingMode.EaseInOut }
            };
             var animSlideIn = new DoubleAnimation()
            {
                To = vm.ShowPrebuiltEdit ? GdWindow.ActualWidth * -1 : 0d,
                Duration = TimeSpan.FromSeconds(0.25),
                EasingFunction = new QuadraticEase()
                { EasingMode = EasingMode.EaseInOut },
            };

            // The casts throw InvalidCastException unless each RenderTransform is a
            // TranslateTransform.
            if (vm.ShowPrebuiltEdit)
            {
                ((TranslateTransform)CtrlPrebuiltOptions.RenderTransform).X = GdWindow.ActualWidth;
                CtrlPrebuiltOptions.Visibility = Visibility.Visible;
                // The panel that slides out is collapsed only once its animation has completed, so
                // it stays visible while it moves.
                animSlideIn.Completed += AnimationMainList_Completed;
            }
            else
            {
                ((TranslateTransform)CcMainLlist.RenderTransform).X = GdWindow.ActualWidth * -1;
                CcMainLlist.Visibility = Visibility.Visible;
                animSlideOut.Completed += AnimationOptions_Completed;
            }

            // Both animations start together, so the panels move side by side.
            CtrlPrebuiltOptions.RenderTransform.BeginAnimation(TranslateTransform.XProperty, animSlideOut);
            CcMainLlist.RenderTransform.BeginAnimation(TranslateTransform.XProperty, animSlideIn);
        }

        private void AnimationOptions_Completed(object sender, EventArgs e)
        {
            CtrlPrebuiltOptions.Visibility = Visibility.Collapsed;
        }
        private void AnimationMainList_Completed(object sender, EventArgs e)
        {
            CcMainLlist.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each guard returns without any action, so a click outside a bound PrebuiltCheck item
        /// does nothing.
        /// </summary>
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as ConfiguratorVM;
            if (vm == null)
                return;

            var btn = sender as Button;
            if (btn == null)
                return;

            var prebuilt = btn.DataContext as API.DataModel.PrebuiltCheck;
            if (prebuilt == null)
                return;

            vm.NewPrebuilt(prebuilt);
        }
    }
}
