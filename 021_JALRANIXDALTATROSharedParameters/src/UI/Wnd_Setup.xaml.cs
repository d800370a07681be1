/*
 * Hosts the configuration setup view model as a window, uses it as the data context, and closes
 * with the result it reports.
 */
using System;
using System.Windows;
using JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;

namespace JALRANIX.DALTATRO.SharedParameters.Core.UI;

public partial class Wnd_Setup : Window
{
    public Wnd_Setup(ConfigSetupVM vm)
    {
        if (vm == null) throw new ArgumentNullException(nameof(vm));
        InitializeComponent();

        vm.CloseDialog += result => DialogResult = result;
        
        DataContext = vm;
    }
}
