using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <summary>
    /// Reads a classification sheet: B1 title, B2 description, B3 version, B4 function
    /// (contact, facility, space, element or dropdown), B5/B6 the parameters that receive the
    /// number and the description ("Type Name" renames the type instead). Row 8 holds headers;
    /// from row 9 each row is Number, Description, Parent number, Categories (comma separated),
    /// until the first blank number.
    /// </summary>
    public class ClassificationSystemService : IClassificationSystemService
    {
        private const int FirstEntryRow = 9;
        private const string TypeNameParameter = "Type Name";

        public SystemFunctions GetFunction(IExcelSheet sheet)
        {
            switch ((sheet.GetValue<string>(4, 2) ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "contact":
                    return SystemFunctions.Contact;
                case "facility":
                    return SystemFunctions.Facility;
                case "space":
                    return SystemFunctions.Space;
                case "element":
                    return SystemFunctions.Element;
                case "dropdown":
                    return SystemFunctions.DropdownOnly;
                default:
                    return SystemFunctions.Invalid;
            }
        }

        public string GetTitle(IExcelSheet sheet)
        {
            var title = sheet.GetValue<string>(1, 2);
            return string.IsNullOrWhiteSpace(title) ? sheet.Name : title.Trim();
        }

        public Task<ExcelSheetParseResult> LoadFromSheet(IExcelSheet sheet, ClassificationSystem system, List<ClassificationSystem> allSystems)
        {
            var result = new ExcelSheetParseResult(system);
            system.Description = sheet.GetValue<string>(2, 2) ?? string.Empty;
            system.PublishVersion = sheet.GetValue<string>(3, 2) ?? string.Empty;
            system.ParameterNameNumber = sheet.GetValue<string>(5, 2) ?? string.Empty;
            system.ParameterNameDescription = sheet.GetValue<string>(6, 2) ?? string.Empty;
            system.NumberIsTypeName = string.Equals(system.ParameterNameNumber, TypeNameParameter, StringComparison.OrdinalIgnoreCase);
            system.DescriptionIsTypeName = string.Equals(system.ParameterNameDescription, TypeNameParameter, StringComparison.OrdinalIgnoreCase);

            var byKey = new Dictionary<string, ValueEntry>();
            for (var row = FirstEntryRow; !string.IsNullOrWhiteSpace(sheet.GetValue<string>(row, 1)); row++)
            {
                var entry = new ValueEntry(sheet.GetValue<string>(row, 1).Trim(), sheet.GetValue<string>(row, 2)?.Trim());
                foreach (var category in (sheet.GetValue<string>(row, 4) ?? string.Empty).Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
                {
                    if (!system.CategoryOptions.Contains(category))
                        system.CategoryOptions.Add(category);
                }

                // A parent that is not listed above the entry makes it a top-level entry.
                var parentKey = sheet.GetValue<string>(row, 3)?.Trim();
                if (!string.IsNullOrEmpty(parentKey) && byKey.TryGetValue(parentKey, out var parent))
                    parent.Children.Add(entry);
                else
                    system.TopLevelEntries.Add(entry);

                byKey[entry.Key] = entry;
                system.AllEntries.Add(entry);
            }

            return Task.FromResult(result);
        }
    }
}
