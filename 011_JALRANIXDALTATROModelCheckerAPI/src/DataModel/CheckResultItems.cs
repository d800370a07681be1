using System.Collections.Generic;
using System.Linq;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    internal static class CheckResultItems
    {
        /// <summary>
        /// The listed items in the order of the sorted view. Kept apart from its callers so they
        /// load without WPF when they list nothing.
        /// </summary>
        internal static IEnumerable<ElementData> GetSortedItems(this CheckResult result) => result.ListItemsView.Cast<ElementData>();
    }
}
