// Stand-in for Telerik's grid: data groups (Telerik.Windows.Data) over WPF's CollectionViewGroup.
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace Telerik.Windows.Data
{
    public interface IGroup
    {
        IEnumerable Items { get; }
    }

    public class GridViewGroup : IGroup
    {
        public GridViewGroup(CollectionViewGroup group) => Group = group;

        public CollectionViewGroup Group { get; }

        public IEnumerable Items => Group.Items;
    }

    /// <summary>Turns a group header's CollectionViewGroup into an <see cref="IGroup"/> (e.g. for a CommandParameter).</summary>
    public class GroupConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is CollectionViewGroup group ? new GridViewGroup(group) : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is GridViewGroup group ? group.Group : value;
    }
}
