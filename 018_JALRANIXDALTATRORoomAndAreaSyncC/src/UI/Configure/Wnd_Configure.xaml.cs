/*
 * Uses ConfigureVM as the DataContext and lets it end the dialog: each CloseDialog result is
 * assigned to DialogResult, which closes the modal window.
 */
using System;
using System.Windows;
using JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Configure;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Core.UI.Configure
{
    public partial class Wnd_Configure : Window
    {
        public Wnd_Configure(ConfigureVM vm)
        {
            if (vm == null) throw new ArgumentNullException(nameof(vm));
            InitializeComponent();

            vm.CloseDialog += result => DialogResult = result;

            DataContext = vm;
        }
    }
}
