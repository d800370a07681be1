using System;
using System.Windows;
using System.Windows.Interop;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

namespace JALRANIX.DALTATRO.StandardizedData.Core.UI
{
    /// <summary>
    /// The manager window, shown modeless by UIManager or as a dialog that returns the picked value.
    /// </summary>
    public partial class Wnd_Manager : Window
    {
        private readonly ManagerVM _vm;

        public Wnd_Manager(ManagerVM vm)
        {
            _vm = vm ?? throw new ArgumentNullException(nameof(vm));
            InitializeComponent();
            DataContext = vm;
            vm.CloseDialog += OnCloseDialog;
            Closed += (sender, e) => vm.CloseDialog -= OnCloseDialog;
        }

        private void OnCloseDialog(bool? result)
        {
            // Only the window shown as a dialog answers; a modeless manager sharing the view-model stays open.
            if (ComponentDispatcher.IsThreadModal && IsActive)
                DialogResult = result;
        }

        private void TreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (sender is FrameworkElement element && element.DataContext is SystemGroup group && group.SelectedSystem != null)
                group.SelectedSystem.SelectedValue = e.NewValue as ValueEntry;
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            if (!ComponentDispatcher.IsThreadModal || !IsActive)
                Close();
        }
    }
}
