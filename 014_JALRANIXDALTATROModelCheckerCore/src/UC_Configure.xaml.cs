/*
 * Shows a CheckSet as a tree of headings, sections and checks next to a detail area, and connects
 * tree commands to the data model. The constructor binds six private routed commands. The context
 * menu hands them to its items by tag, and each handler acts on the CheckSet in DataContext,
 * either on the whole set or on its SelectedObject. Right-clicking an item, or opening its context
 * menu, first selects that item, so branch commands target it. A mouse-down on the tree is
 * cancelled while any detail text box has a validation error.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.Core.Extensions;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Core
{
    /// <summary>
    /// Interaction logic for UC_Configure.xaml
    /// </summary>
    public partial class UC_Configure : UserControl
    {
        /// <summary>
        /// CLR wrapper for EnableChecksProperty, which defaults to true through its registered
        /// metadata.
        /// </summary>
        public bool EnableChecks
        {
            get => (bool)GetValue(EnableChecksProperty);
            set => SetValue(EnableChecksProperty, value);
        }

        public static readonly DependencyProperty 
            EnableChecksProperty =
                DependencyProperty.Register(nameof(EnableChecks), 
                    typeof(bool), 
                    typeof(UC_Configure),
                    new PropertyMetadata(true));

        #region constructor

        public UC_Configure()
        {
            this.InitializeComponent();

            // Only expand-all and collapse-all get a CanExecute handler, which ties them to a
            // check set that has been read.
            var cmdBindingExpandAll = new CommandBinding(this._cmdExpandAll, this.exec_ExpandAll, this.avail_HasFile);
            var cmdBindingCollapseAll = new CommandBinding(this._cmdCollapseAll, this.exec_CollapseAll, this.avail_HasFile);
            var cmdBindingCheckBranch = new CommandBinding(this._cmdCheckBranch, this.exec_CheckBranch);
            var cmdBindingUncheckBranch = new CommandBinding(this._cmdUncheckBranch, this.exec_UncheckBranch);
            var cmdBindingExpandBranch = new CommandBinding(this._cmdExpandBranch, this.exec_ExpandBranch);
            var cmdBindingCollapseBranch = new CommandBinding(this._cmdCollapseBranch, this.exec_CollapseBranch);
            this.CommandBindings.Add(cmdBindingExpandAll);
            this.CommandBindings.Add(cmdBindingCollapseAll);
            this.CommandBindings.Add(cmdBindingCheckBranch);
            this.CommandBindings.Add(cmdBindingUncheckBranch);
            this.CommandBindings.Add(cmdBindingExpandBranch);
            this.CommandBindings.Add(cmdBindingCollapseBranch);
        }

        #endregion constructor

        #region public methods

        /// <summary>
        /// Returns true when no text box in the detail area has a binding in error, and also when
        /// none are found. Otherwise it shows a warning and returns false.
        /// </summary>
        public bool ValidateDetails()
        {
            var textBoxes = this.IcConfigDetail.FindVisualChildren<TextBox>();
            if (textBoxes == null)
                return true;

            // OfType drops null entries, and text boxes without a Text binding give a null
            // expression that the Where skips.
            bool hasError = textBoxes 
                .OfType<TextBox>()
                .Select(tb => tb.GetBindingExpression(TextBox.TextProperty))
                .Where(be => be != null && be.HasError)
                .Any();
            if (!hasError)
                return true;

            // The box offers only OK, so its result is not inspected.
            AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                                    MCResources.Warning_InvalidFieldsTitle,
                                    MCResources.Warning_InvalidFields,
                                    AutodeskMessagebox.AutodeskMessageboxImages.Warning,
                                    null,
                                    AutodeskMessagebox.AutodeskMessageboxResults.OK,
                                    AutodeskMessagebox.AutodeskMessageboxResults.OK);
            return false;
        }

        #endregion public methods

        #region event handlers

        private void TV_Sections_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }

        /// <summary>
        /// Marking the event handled when validation fails stops the click from reaching the tree,
        /// so the selection cannot move away from invalid details. Without a CheckSet, nothing is
        /// blocked.
        /// </summary>
        private void TV_Sections_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!(this.DataContext is CheckSet checkSet))
                return;

            e.Handled = !this.ValidateDetails();
        }

        /// <summary>
        /// Expands the whole set via SetGlobalExpansion; exec_CollapseAll does the same with false.
        /// Both do nothing without a CheckSet.
        /// </summary>
        private void exec_ExpandAll(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(this.DataContext is CheckSet checkSet))
                return;

            checkSet.SetGlobalExpansion(true);
        }

        private void exec_CollapseAll(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(this.DataContext is CheckSet checkSet))
                return;

            checkSet.SetGlobalExpansion(false);
        }

        /// <summary>
        /// Acts only on a selected Section or Heading. A selected Check, or no selection, matches
        /// no case and is ignored.
        /// </summary>
        private void exec_CheckBranch(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(this.DataContext is CheckSet checkSet))
                return;

            switch (checkSet.SelectedObject)
            {
                case Section sec:
                    sec.SetBranchCheckState(true, false);
                    break;
                case Heading hdg:
                    hdg.SetBranchCheckState(true, false);
                    break;
            }
        }

        /// <summary>
        /// Mirrors exec_CheckBranch with the check state set to false.
        /// </summary>
        private void exec_UncheckBranch(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(this.DataContext is CheckSet checkSet))
                return;

            switch (checkSet.SelectedObject)
            {
                case Section sec:
                    sec.SetBranchCheckState(false, false);
                    break;
                case Heading hdg:
                    hdg.SetBranchCheckState(false, false);
                    break;
            }
        }

        /// <summary>
        /// Expands only the selected node's branch, unlike exec_ExpandAll; the same Section or
        /// Heading rule applies.
        /// </summary>
        private void exec_ExpandBranch(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(this.DataContext is CheckSet checkSet))
                return;

            switch (checkSet.SelectedObject)
            {
                case Section sec:
                    sec.SetBranchExpandState(true);
                    break;
                case Heading hdg:
                    hdg.SetBranchExpandState(true);
                    break;
            }
        }

        private void exec_CollapseBranch(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(this.DataContext is CheckSet checkSet))
                return;

            switch (checkSet.SelectedObject)
            {
                case Section sec:
                    sec.SetBranchExpandState(false);
                    break;
                case Heading hdg:
                    hdg.SetBranchExpandState(false);
                    break;
            }
        }

        /// <summary>
        /// Setting Handled ends the routing here, so the answer depends only on this control's
        /// CheckSet having been read.
        /// </summary>
        private void avail_HasFile(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.DataContext is CheckSet checkSet && checkSet.HasRead;
            e.Handled = true;
        }
        /// <summary>
        /// Selecting the node under the menu first makes SelectedObject point at it before any
        /// branch command runs.
        /// </summary>
        private void ContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (!(sender is FrameworkElement fe) || fe.ContextMenu == null || !(this.DataContext is CheckSet))
                return;

            //set the item in context as selected
            switch (fe.DataContext)
            {
                case Heading cxtItemHeading:
                    cxtItemHeading.IsSelected = true;
                    break;
                case Section cxtItemSection:
                    cxtItemSection.IsSelected = true;
                    break;
                case Check cxtItemCheck:
                    cxtItemCheck.IsSelected = true;
                    break;
            }

            //update commands
            foreach (var menuItem in 
                from menuItem in fe.ContextMenu.Items.OfType<MenuItem>() 
                where menuItem.Tag is string 
                let tag = menuItem.Tag as string 
                select menuItem)
            {
                // Menu items are matched by their string Tag, and unknown tags keep whatever
                // command they had. Note that "expandAll" and "collapseAll" get the global
                // commands, so they act on the whole set, not the branch.
                switch (menuItem.Tag as string)
                {
                    case "checkAll":
                        menuItem.Command = this._cmdCheckBranch;
                        break;
                    case "uncheckAll":
                        menuItem.Command = this._cmdUncheckBranch;
                        break;
                    case "expandAll":
                        menuItem.Command = this._cmdExpandAll;
                        break;
                    case "collapseAll":
                        menuItem.Command = this._cmdCollapseAll;
                        break;
                    case "expandBranch":
                        menuItem.Command = this._cmdExpandBranch;
                        break;
                    case "collapseBranch":
                        menuItem.Command = this._cmdCollapseBranch;
                        break;
                }
            }
        }

        /// <summary>
        /// Same selection step as in the context menu handler. Marking the event handled stops it
        /// bubbling to enclosing tree items, so an outer item handling this event cannot select its
        /// own node instead.
        /// </summary>
        private void TVI_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            //set the item in context as selected
            if (!(sender is TreeViewItem tvi))
                return;

            switch (tvi.DataContext)
            {
                case Heading cxtItemHeading:
                    cxtItemHeading.IsSelected = true;
                    break;
                case Section cxtItemSection:
                    cxtItemSection.IsSelected = true;
                    break;
                case Check cxtItemCheck:
                    cxtItemCheck.IsSelected = true;
                    break;
            }
            
            e.Handled = true;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these instances exist when the
        /// bindings are created. A menu item reaches a handler only through the same instance.
        /// </summary>
        private readonly RoutedCommand _cmdExpandAll = new RoutedCommand();
        private readonly RoutedCommand _cmdCollapseAll = new RoutedCommand();
        private readonly RoutedCommand _cmdCheckBranch = new RoutedCommand();
        private readonly RoutedCommand _cmdUncheckBranch = new RoutedCommand();
        private readonly RoutedCommand _cmdExpandBranch = new RoutedCommand();
        private readonly RoutedCommand _cmdCollapseBranch = new RoutedCommand();

        /// <summary>
        /// Non-TreeView senders are ignored; otherwise the wheel event is passed on through
        /// PassScrollingEventToParent.
        /// </summary>
        private void TvStructure_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!(sender is TreeView tv))
                return;

            tv.PassScrollingEventToParent(MouseWheelEvent, e);
        }

        
        #endregion event handlers
    }
}
