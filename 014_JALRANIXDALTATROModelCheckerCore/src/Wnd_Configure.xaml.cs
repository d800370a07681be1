/*
 * Window that hosts a ConfigureWindowVM. The view model's ValidateUI and CloseWindow events are
 * wired to the embedded configure control and to Close. A check set is opened on load if there is
 * none. Closing is cancelled unless there is no check set or CheckDirty returns true.
 */
using System.Windows;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using System.ComponentModel;
 
namespace JALRANIX.DALTATRO.ModelChecker.Core;

/// <summary>
/// Interaction logic for Wnd_Configure.xaml
/// </summary>
public partial class Wnd_Configure
{
    private readonly ConfigureWindowVM _vm;

    public Wnd_Configure(ConfigureWindowVM vm)
    {
        InitializeComponent();
        _vm = vm;
        vm.ValidateUI += Vm_ValidateUI;
        vm.CloseWindow += Vm_CloseWindow;
        DataContext = vm;
    }

    private void Vm_CloseWindow()
    {
        Close();
    }

    private void Vm_ValidateUI(UIValidationArgs args)
    {
        // Reports invalid fields whenever UcConfigure.ValidateDetails returns false.
        args.HasInvalidFields = !UcConfigure.ValidateDetails();
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
        if (_vm.CheckSet == null)
            return;

        // The close goes ahead only when CheckDirty returns true; otherwise it is cancelled below.
        if (_vm.CheckDirty()) return;

        e.Cancel = true;
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        if (_vm.CheckSet == null)
            _vm.Open();
    }
}
