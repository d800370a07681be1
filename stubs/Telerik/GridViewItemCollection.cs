// Stand-in for Telerik's grid: the rows of a RadGridView and their groups.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewItemCollection : IEnumerable
    {
        private readonly ItemCollection _items;

        public GridViewItemCollection(ItemCollection items) => _items = items;

        public int Count => _items.Count;

        /// <summary>The top-level groups, or empty when the rows are not grouped.</summary>
        public IEnumerable<object> Groups =>
            _items.Groups?.OfType<CollectionViewGroup>().Select(g => new GridViewGroup(g)) ?? Enumerable.Empty<object>();

        public IEnumerator GetEnumerator() => ((IEnumerable)_items).GetEnumerator();
    }
}
