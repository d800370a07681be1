/*
 * Code-behind for the report body. Its context-menu handlers expand or collapse either the branch
 * under the clicked item or the whole active result, which they reach through the ReportRunVM data
 * context. It also passes mouse-wheel events from the tree upward. Element-show requests from each
 * UC_Result are relayed to ReportRunVM.InvokeShow.
 */
using JALRANIX.DALTATRO.Common.Core.Extensions;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
    public partial class UC_ReportBody : UserControl
    {
        public UC_ReportBody()
        {
            InitializeComponent();
        }

        private void MiExpandBranch_Click(object sender, RoutedEventArgs e)
        {
            // The clicked menu item carries the tree item as its DataContext. Only Heading and
            // Section items have branches, so any other StructureItem is ignored.
            if (!(sender is FrameworkElement owner) || !(owner.DataContext is StructureItem item)) return;
            if (item is Heading heading) heading.SetBranchExpandState(true);
            else if (item is Section section) section.SetBranchExpandState(true);
        }

        private void MiCollapseBranch_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is FrameworkElement owner) || !(owner.DataContext is StructureItem item)) return;
            if (item is Heading heading) heading.SetBranchExpandState(false);
            else if (item is Section section) section.SetBranchExpandState(false);
        }

        private void MiExpandAll_Click(object sender, RoutedEventArgs e)
        {
            // This has the same effect as CmdExpand. If the DataContext is not a ReportRunVM,
            // nothing happens.
            ReportRunVM context = DataContext as ReportRunVM;
            if (context == null) return;
            context.Run.ActiveResult?.SetGlobalExpansion(true);
        }

        private void MiCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            ReportRunVM context = DataContext as ReportRunVM;
            if (context == null) return;
            context.Run.ActiveResult?.SetGlobalExpansion(false);
        }

        private void TreeView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            TreeView tree = sender as TreeView;
            // The tree hands the wheel event to its parent through the extension method, so
            // scrolling over the tree is not kept by the tree itself.
            tree?.PassScrollingEventToParent(MouseWheelEvent, e);
        }

        /// <summary>
        /// UC_Result's ShowElement is a plain event, which XAML can't join inside a template; the
        /// check's panel joins it here, once however often the panel loads.
        /// </summary>
        private void CheckPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Single throws if the panel holds no UC_Result or more than one.
            var result = ((Panel)sender).Children.OfType<UC_Result>().Single();
            result.ShowElement -= UC_Report_ShowElement;
            result.ShowElement += UC_Report_ShowElement;
        }

        private void UC_Report_ShowElement(long elemId)
        {
            // If the DataContext is not a ReportRunVM, the element id is dropped.
            ReportRunVM context = DataContext as ReportRunVM;
            context?.InvokeShow(elemId);
        }
    }
}
