using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Execute;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Core.UI.Execute
{
    public partial class Wnd_Sync : Window
    {
        public Wnd_Sync(SyncVM vm)
        {
            if (vm == null) throw new ArgumentNullException(nameof(vm));
            InitializeComponent();

            // The window is modeless, so it closes itself instead of setting DialogResult.
            vm.CloseDialog += _ => Close();

            DataContext = vm;
        }

        /// <summary>
        /// Gives the grid selection to the view model, which applies a tick to all selected rows.
        /// </summary>
        private void Grid_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(sender is DataGrid grid) || !(DataContext is SyncVM vm)) return;

            vm.SelectedMappings.Clear();
            foreach (MappingConfiguration mapping in grid.SelectedItems.OfType<MappingConfiguration>())
                vm.SelectedMappings.Add(mapping);
        }

        private void HelpLink_OnClick(object sender, RoutedEventArgs e)
        {
            Utility.TryStartExternalLink(Constants.HelpLink);
        }
    }
}
