/*
 * Hosts the run view model as a window, binds to it, and sets the dialog result when it reports
 * closing.
 */
using System;
using System.Windows;
using JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;

namespace JALRANIX.DALTATRO.SharedParameters.Core.UI;

public partial class Wnd_Run : Window
{
    public Wnd_Run(RunVM vm)
    {
        if (vm == null) throw new ArgumentNullException(nameof(vm));
        InitializeComponent();

        vm.CloseDialog += result => DialogResult = result;

        DataContext = vm;
    }
}
