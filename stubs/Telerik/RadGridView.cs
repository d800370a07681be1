// Stand-in for Telerik's grid (RadGridView): a WPF DataGrid with the members the views use.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    [ContentProperty("Columns")]
    public class RadGridView : DataGrid
    {
        public static readonly new RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(EventHandler<SelectionChangeEventArgs>), typeof(RadGridView));

        private GridViewItemCollection _items;

        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        /// <summary>The rows, with their groups seen as <see cref="IGroup"/>.</summary>
        public new GridViewItemCollection Items => _items ??= new GridViewItemCollection(base.Items);

        public void CollapseGroup(IGroup group) => SetGroupExpanded(group, false);

        public void ExpandGroup(IGroup group) => SetGroupExpanded(group, true);

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            RaiseEvent(new SelectionChangeEventArgs(SelectionChangedEvent, this));
        }

        // A group's rows are shown by the Expander in its GroupItem (the GroupStyle of the view).
        private void SetGroupExpanded(IGroup group, bool expanded)
        {
            object item = group is GridViewGroup viewGroup ? viewGroup.Group : group;
            if (ItemContainerGenerator.ContainerFromItem(item) is DependencyObject container && FindExpander(container) is { } expander)
                expander.IsExpanded = expanded;
        }

        private static Expander FindExpander(DependencyObject parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if ((child as Expander ?? FindExpander(child)) is { } found) return found;
            }
            return null;
        }
    }

    /// <summary>
    /// These args carry no added or removed items, unlike Telerik's SelectionChangeEventArgs, which
    /// lists both.
    /// </summary>
    public class SelectionChangeEventArgs : RoutedEventArgs
    {
        public SelectionChangeEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }
}
