// Stand-in for Telerik's grid: the groups of a RadGridView's rows.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewItemCollection
    {
        private readonly ItemCollection _items;

        public GridViewItemCollection(ItemCollection items) => _items = items;

        /// <summary>The top-level groups, or empty when the rows are not grouped.</summary>
        public IEnumerable<object> Groups =>
            _items.Groups?.OfType<CollectionViewGroup>().Select(g => new GridViewGroup(g)) ?? Enumerable.Empty<object>();
    }
}
