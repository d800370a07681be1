/*
 * Code-behind that binds the given view model and closes the window on CloseDialog, ignoring the
 * value passed.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Core.UI;

public partial class Wnd_ReportList
{
    public Wnd_ReportList(ReportListVM vm)
    {
        if (vm is null)
        {
            throw new ArgumentNullException(nameof(vm));
        }
        InitializeComponent();
        DataContext = vm;
        vm.CloseDialog += _ => Close();
    }
}
