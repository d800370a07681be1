using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;

namespace JALRANIX.DALTATRO.StandardizedData.API
{
    public static class Utility
    {
        /// <summary>
        /// Revit category ids and names, filled once per session by the Equipment Data commands.
        /// </summary>
        public static Dictionary<long, string> CategoryIdMap { get; } = new Dictionary<long, string>();

        public static Uri GetImagePath(IconTypes iconType, GenericTabs tab) => GetImagePath(iconType, "Tab" + tab);

        public static Uri GetImagePath(IconTypes iconType, SystemFunctions function) => GetImagePath(iconType, "Function" + function);

        public static Uri GetImagePath(IconTypes iconType, BuiltInDatabases db) => GetImagePath(iconType, "Db" + db);

        /// <summary>
        /// Pack URI of a tab icon inside the Standardized Data Core assembly.
        /// </summary>
        private static Uri GetImagePath(IconTypes iconType, string name)
        {
            return new Uri($"pack://application:,,,/DALTATRO.StandardizedData.Core;component/Resources/Icon_{name}_{iconType}.png", UriKind.Absolute);
        }

        /// <summary>
        /// Returns the entries without children, walking the trees depth first.
        /// </summary>
        public static List<ValueEntry> GetLowestLevelValues(IEnumerable<ValueEntry> entries)
        {
            return entries.SelectMany(x => x.Children.Any() ? GetLowestLevelValues(x.Children) : new List<ValueEntry> { x }).ToList();
        }
    }
}
