/*
 * Code-behind for a dialog that picks a CheckSet from three list boxes: recent, public and local.
 * The constructor wires two view-model events: CloseDialog sets the dialog result, and
 * SetSelectOnMouseUp toggles item selection behaviour on all three lists. A double-click selects
 * the clicked item in whichever list holds it, then confirms through the view model's OK command.
 */
using JALRANIX.DALTATRO.Common.Core.Extensions;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI;

public partial class Wnd_Open
{
    public Wnd_Open(OpenVM vm)
    {
        if (vm is null)
        {
            throw new ArgumentNullException(nameof(vm));
        }

        InitializeComponent();

        // Setting DialogResult ends a window opened with ShowDialog and returns that value to the
        // caller.
        vm.CloseDialog += (result) =>
            this.DialogResult = result;
        vm.SetSelectOnMouseUp += (sender, select) => SetSelectOnMouseUpBehavior(select);
        DataContext = vm;
    }

    /// <summary>
    /// Forwards the wheel event so the outer scrolling container still scrolls while the pointer is
    /// over an inner list box.
    /// </summary>
    private void ListBox_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
    {
        // pass to parent listview
        if (sender is not System.Windows.Controls.ListBox lb) return;
        lb.PassScrollingEventToParent(System.Windows.UIElement.MouseWheelEvent, e);
    }

    private void ListBoxItem_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        if (DataContext is not OpenVM vm ||
            sender is not System.Windows.Controls.ListBoxItem lbItem ||
            lbItem.DataContext is not API.DataModel.CheckSet dbSelected)
        {
            return;
        }

        // The lists are checked in the order public, local, recent, so an item found in more than
        // one list goes to the first match.
        if (vm.PublicChecksets.Contains(dbSelected))
        {
            vm.SelectedPublic = dbSelected;
        }
        else if (vm.LocalChecksets.Contains(dbSelected))
        {
            vm.SelectedCompany = dbSelected;
        }
        else if (vm.RecentChecksets.Contains(dbSelected))
        {
            vm.SelectedRecent = dbSelected;
        }

        // OK runs only if SelectedDb now refers to the clicked item; otherwise the double-click
        // stops after the selection attempt.
        if (vm.SelectedDb != dbSelected)
        {
            return;
        }
        vm.CmdOk.Execute(null);
    }

    /// <summary>
    /// Applies the same flag to all three list boxes so they behave alike.
    /// </summary>
    private void SetSelectOnMouseUpBehavior(bool selectValue)
    {
        Common.Core.BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbRecent, selectValue);
        Common.Core.BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbPublic, selectValue);
        Common.Core.BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbLocal, selectValue);
    }
}
