using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.API
{
    /// <summary>
    /// Helpers shared by the Model Checker parts.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// The total of the items' counts, as text.
        /// </summary>
        public static string GetTotalDisplay(IEnumerable<ElementData> items)
        {
            return (items ?? Enumerable.Empty<ElementData>()).Sum(x => x.ItemsCount).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Copies an embedded resource of this assembly to a file.
        /// </summary>
        public static void WriteResourceToPath(string resource, string path)
        {
            using var stream = typeof(Utility).Assembly.GetManifestResourceStream(resource)
                               ?? throw new FileNotFoundException(resource);
            using var file = File.Create(path);
            stream.CopyTo(file);
        }

        /// <summary>
        /// Applies a stored run state (checked, expanded and filter values) to the items of a set
        /// by their ids.
        /// </summary>
        public static void SetCheckSetFromRunState(CheckSet checkSet, RunState runState)
        {
            if (checkSet == null) throw new ArgumentNullException(nameof(checkSet));
            if (runState == null) throw new ArgumentNullException(nameof(runState));

            var states = runState.StructureItems.GroupBy(x => x.ID).ToDictionary(x => x.Key, x => x.First());
            foreach (var item in checkSet.Headings.SelectMany(GetBranch))
            {
                if (!states.TryGetValue(item.Id, out var state)) continue;
                item.IsChecked = state.IsChecked;
                item.IsExpanded = state.IsExpanded;
                if (item is not Check check) continue;
                foreach (var filterState in state.Filters)
                {
                    var filter = check.Filters.FirstOrDefault(x => x.Id == filterState.ID);
                    if (filter != null) filter.Value = filterState.Value;
                }
            }
        }

        private static IEnumerable<StructureItem> GetBranch(StructureItem item)
        {
            yield return item;
            var children = item switch
            {
                Heading h => h.Sections.Cast<StructureItem>(),
                Section s => s.SubItems,
                _ => Enumerable.Empty<StructureItem>()
            };
            foreach (var child in children.SelectMany(GetBranch))
                yield return child;
        }

        /// <summary>
        /// Puts a space before each capital that follows a lower-case letter: "FloorPlan" gives
        /// "Floor Plan".
        /// </summary>
        public static string ExpandByCapitals(this string text)
        {
            return text == null ? null : Regex.Replace(text, "(?<=[a-z])(?=[A-Z])", " ");
        }

        /// <summary>
        /// The file whose name equals the document's file name, or null.
        /// </summary>
        public static string GetMatchingFile(string docPath, string[] files)
        {
            var name = Path.GetFileName(docPath);
            return files?.FirstOrDefault(x => string.Equals(Path.GetFileName(x), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Checks a typed filter value against the filter's validation type.
        /// </summary>
        public static bool IsValueValidForFilter(Filter filter, string value, CultureInfo culture, out string error)
        {
            error = null;
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            value ??= string.Empty;
            switch (filter.Validation)
            {
                case Enums.ValidationTypes.Integer:
                    if (int.TryParse(value, NumberStyles.Integer, culture, out _)) return true;
                    error = MCResources.Validation_NotAnInteger;
                    return false;
                case Enums.ValidationTypes.Number:
                    if (double.TryParse(value, NumberStyles.Float, culture, out _)) return true;
                    error = MCResources.Validation_invalidNumeric;
                    return false;
                case Enums.ValidationTypes.Length:
                    var feet = 0d;
                    if (UnitConverter.GetDecimalFeetFromMetric(value, ref feet) || UnitConverter.GetDecimalFeetFromImperial(value, ref feet)) return true;
                    error = MCResources.Validation_InvalidLength;
                    return false;
                case Enums.ValidationTypes.YesNo:
                    var lower = value.ToLower();
                    if (Constants.TrueValues.Contains(lower) || Constants.FalseValues.Contains(lower)) return true;
                    error = MCResources.Validation_InvalidYesNo;
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// True when the path lies in one of the Model Checker template (local database) folders.
        /// </summary>
        public static bool IsPathInTemplateFolder(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return false;
            var full = Path.GetFullPath(path);
            return ServiceContainer.SettingService.GetSettings().ModelChecker.LocalDbFolders
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Any(x => full.StartsWith(Path.GetFullPath(x).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase));
        }
    }
}
