/*
 * Reads a parameter definition workbook in two parts. The "Parameters" sheet becomes a single
 * group of shared parameter definitions. Every other sheet except "Instructions" names a system
 * function and up to two parameters that function requires. GetParameters finds its columns by the
 * header names on row 3 and reads rows until the marker column stops saying "PARAM". It checks
 * each cell through the private Validate helpers, which throw InvalidOperationException with a
 * localized message naming the row. The binding methods join the two parts, mapping each parsed
 * parameter to the functions whose sheets list its name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <summary>
    /// Service for converting parameter data from Excel worksheets.
    /// </summary>
    public class ParameterDataProvider : IParameterDataProvider
    {
        /// <summary>
        /// Source of the user-visible parameter groups and of the id lookup applied to GROUPUNDER
        /// cells; it is the only state the methods share.
        /// </summary>
        private readonly IRevitParameterGroupService _parameterGroupService;

        /// <summary>
        /// Constructor for <see cref="ParameterDataProvider"/>.
        /// </summary>
        public ParameterDataProvider(IRevitParameterGroupService parameterGroupService)
        {
            _parameterGroupService = parameterGroupService ?? throw new ArgumentNullException(nameof(parameterGroupService));
        }

        public IEnumerable<SharedParameterGroupDataTextFile> GetParameters(IExcelFile file)
        {
            // The sheet lookup ignores case. A workbook without a Parameters sheet yields null
            // rather than an empty list, so callers must check for it.
            var paramSheet = file.Sheets.FirstOrDefault(x => string.Equals(x.Name, "Parameters", StringComparison.CurrentCultureIgnoreCase));
            if (paramSheet == null)
            {
                return null;
            }

            // Every parsed parameter is added to this one group with id 1, so when the sheet
            // exists the result always holds exactly one group.
            var groups = new List<SharedParameterGroupDataTextFile>()
            {
                new(1, "Classification Manager")
            };

            // Headers sit on row 3, and the loop's pre-increment makes row 4 the first data row.
            var paramRow = 3;
            var parameterHeaders = GetHeaders(paramSheet, paramRow);
            // Header keys are matched exactly with the dictionary's default case-sensitive
            // comparer, so "Guid" would not satisfy the GUID check. These six columns are
            // mandatory; the ones read with TryGetValue below are optional and use -1 to mean
            // absent.
            if (!parameterHeaders.ContainsKey("GUID") || 
                !parameterHeaders.ContainsKey("NAME") || 
                !parameterHeaders.ContainsKey("DATATYPE") || 
                !parameterHeaders.ContainsKey("*PARAM") || 
                !parameterHeaders.ContainsKey("VISIBLE") ||  
                !parameterHeaders.ContainsKey("DATACATEGORY"))
            {
                throw new InvalidOperationException(CMResources.Error_InvalidParameterHeaders);
            }

            var starCol = parameterHeaders["*PARAM"];
            var idCol = parameterHeaders["GUID"];
            var nameCol = parameterHeaders["NAME"];
            var typeCol = parameterHeaders["DATATYPE"];
            var startCategoryCol = parameterHeaders["DATACATEGORY"];
            var startVisibleCol = parameterHeaders["VISIBLE"];
            var descriptionCol = parameterHeaders.TryGetValue("DESCRIPTION", out var value1) ? value1 : -1;
            var userModifiableCol = parameterHeaders.TryGetValue("USERMODIFIABLE", out var value2) ? value2 : -1;
            var hideWhenNoValueCol = parameterHeaders.TryGetValue("HIDEWHENNOVALUE", out var value3) ? value3 : -1;
            var instanceCol = parameterHeaders.TryGetValue("TYPE v INSTANCE", out var value4) ? value4 : -1;
            var groupUnderCol = parameterHeaders.TryGetValue("GROUPUNDER", out var value5) ? value5 : -1;
            var allowedParameterGroups = _parameterGroupService.GetAllUserVisibleGroups();

            // Reading stops at the first row whose marker cell is not exactly "PARAM". A blank
            // cell or "param" ends the list, and rows after such a gap are never read.
            while (paramSheet.GetValue<string>(++paramRow, starCol) == "PARAM")
            {
                // Row-specific prefix, built from the row number, that is embedded in every error
                // message for this row.
                var paramIdent = string.Format(CMResources.Error_InvalidParameter_General, paramRow);

                var id = ValidateGuid(paramSheet.GetValue<string>(paramRow, idCol), string.Format(CMResources.Error_InvalidParameter_IdInvalid, paramIdent));
                // A repeated GUID is rejected by scanning every parameter collected so far, so the
                // work grows with the square of the row count.
                if (groups.SelectMany(x => x.Parameters).Any(x => x.ID == id))
                {
                    throw new InvalidOperationException(string.Format(CMResources.Error_InvalidParameter_IdDuplicate, paramIdent));
                }

                // Visible passes allowBlank false, so an empty cell fails int parsing and throws
                // the not-an-integer error; only "0" or "1" are accepted.
                var visible = ValidateBool(paramSheet.GetValue<string>(paramRow, startVisibleCol), string.Format(CMResources.Error_InvalidParameter_VisibleNotInt, paramIdent), string.Format(CMResources.Error_InvalidParameter_VisibleOutOfRange, paramIdent), false, false);
                var group = groups.First();
                var name = paramSheet.GetValue<string>(paramRow, nameCol);
                var type = paramSheet.GetValue<string>(paramRow, typeCol);
                var dataCategory = paramSheet.GetValue<string>(paramRow, startCategoryCol);
                var description = (descriptionCol != -1 ? paramSheet.GetValue<string>(paramRow, descriptionCol) : null) ?? string.Empty;
                // UserModifiable defaults to true both when the column is missing and when the
                // cell is blank. HideWhenNoValue on the next line defaults to false in both cases.
                var userModifiable = userModifiableCol == -1 || ValidateBool(paramSheet.GetValue<string>(paramRow, userModifiableCol), string.Format(CMResources.Error_InvalidParameter_UserModifiableNotInt, paramIdent), string.Format(CMResources.Error_InvalidParameter_UserModifiableOutOfRange, paramIdent), true, true);
                var hideWhenNoValue = hideWhenNoValueCol != -1 && ValidateBool(paramSheet.GetValue<string>(paramRow, hideWhenNoValueCol), string.Format(CMResources.Error_InvalidParameter_HideNotInt, paramIdent), string.Format(CMResources.Error_InvalidParameter_HideOutOfRange, paramIdent), true, false);
                // Instance stays null unless the cell reads "instance" or "type" in any casing;
                // any other text leaves it null without an error.
                bool? instance = null;
                if (instanceCol != -1)
                {
                    var value = paramSheet.GetValue<string>(paramRow, instanceCol);
                    if (value is { Length: > 0} && !string.IsNullOrWhiteSpace(value))
                    switch (value.ToLowerInvariant())
                    {
                        case "instance":
                            instance = true;
                            break;
                        case "type":
                            instance = false;
                            break;
                    }
                }
                // The raw GROUPUNDER cell is first passed through GetLatestId. The result is then
                // matched, ignoring case, against the visible groups by either display name or id.
                // With no column or no match, GroupUnder ends up null.
                var groupUnderValue = groupUnderCol == -1 ? string.Empty : _parameterGroupService.GetLatestId(paramSheet.GetValue<string>(paramRow, groupUnderCol));
                var groupUnderGroup = allowedParameterGroups.FirstOrDefault(x => string.Equals(x.DisplayName, groupUnderValue, StringComparison.CurrentCultureIgnoreCase)
                    || string.Equals(x.Id, groupUnderValue, StringComparison.CurrentCultureIgnoreCase));
                var parameter = new SharedParameterDataTextFile(id, name, type)
                {
                    Visible = visible,
                    DataCategory = dataCategory,
                    Description = description,
                    UserModifiable = userModifiable,
                    HideWhenNoValue = hideWhenNoValue,
                    Instance = instance,
                    GroupUnder = groupUnderGroup
                };
                group.Parameters.Add(parameter);
            }

            return groups;
        }

        /// <summary>
        /// Reads the system sheets of the same workbook, then hands off to the dictionary overload.
        /// </summary>
        public Dictionary<SharedParameterDataTextFile, List<SystemFunctions>> GetParameterBindingRequirements(IEnumerable<SharedParameterDataTextFile> parameters, IExcelFile file)
        {
            var parameterRequirements = GetParametersRequiredBySystems(file);
            return GetParameterBindingRequirements(parameters, parameterRequirements);
        }

        public Dictionary<SharedParameterDataTextFile, List<SystemFunctions>> GetParameterBindingRequirements(IEnumerable<SharedParameterDataTextFile> parameters, Dictionary<SystemFunctions, List<string>> parameterRequirements)
        {
            // Example: requirements {Space: ["A","B"], Element: ["B"]} with parameters A, B and C
            // give A→[Space] and B→[Space, Element]. C is left out because no system lists it.
            // Names are compared with default case-sensitive string equality, and ToDictionary
            // throws if the same parameter key appears twice in the input.
            var allParameterNames = parameterRequirements.SelectMany(x => x.Value).Distinct().ToList();
            return parameters.Where(x => allParameterNames.Contains(x.Name))
                .ToDictionary(parameter => parameter, parameter => parameterRequirements.Where(x => x.Value.Contains(parameter.Name)).Select(x => x.Key).ToList());
        }

        public Dictionary<SystemFunctions, List<string>> GetParametersRequiredBySystems(IExcelFile file)
        {
            // Every sheet except Instructions and Parameters is treated as a system sheet. Row 4,
            // column 2 holds its function, and rows 5 and 6 of that column hold up to two required
            // parameter names.
            Dictionary<SystemFunctions, List<string>> parameterRequirements = [];
            foreach (var sheet in file.Sheets.Where(x => !string.Equals(x.Name, "Instructions", StringComparison.CurrentCultureIgnoreCase)
                && !string.Equals(x.Name, "Parameters", StringComparison.CurrentCultureIgnoreCase)))
            {
                var functionValue = sheet.GetValue<string>(4, 2) ?? string.Empty;
                // Unrecognized or blank function text falls back to Invalid, and such sheets still
                // add their parameters under the Invalid key. The match lower-cases with the
                // current culture.
                var function = SystemFunctions.Invalid;
                switch (functionValue.ToLower())
                {
                    case "contact":
                        function = SystemFunctions.Contact;
                        break;
                    case "facility":
                        function = SystemFunctions.Facility;
                        break;
                    case "space":
                        function = SystemFunctions.Space;
                        break;
                    case "element":
                        function = SystemFunctions.Element;
                        break;
                }

                // Several sheets may share a function. Their parameter names merge into one list
                // without duplicates, and blank cells are skipped.
                if (!parameterRequirements.ContainsKey(function))
                {
                    parameterRequirements.Add(function, []);
                }

                var requiredParameters = parameterRequirements[function];
                var firstParameter = sheet.GetValue<string>(5, 2);
                var secondParameter = sheet.GetValue<string>(6, 2);
                if (!string.IsNullOrEmpty(firstParameter) && !requiredParameters.Contains(firstParameter))
                {
                    requiredParameters.Add(firstParameter);
                }

                if (!string.IsNullOrEmpty(secondParameter) && !requiredParameters.Contains(secondParameter))
                {
                    requiredParameters.Add(secondParameter);
                }
            }

            return parameterRequirements;
        }

        /// <summary>
        /// Reads header text left to right from column 1 until the first blank cell, mapping each
        /// header to its column number. A header repeated within the row makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, int> GetHeaders(IExcelSheet sheet, int row)
        {
            var headers = new Dictionary<string, int>();
            var column = 1;
            while (true)
            {
                var header = sheet.GetValue<string>(row, column);
                if (string.IsNullOrWhiteSpace(header))
                {
                    break;
                }

                headers.Add(header, column);
                column++;
            }

            return headers;
        }

        private int ValidateInt(string value, string errorTemplate)
        {
            if (!int.TryParse(value, out var result))
            {
                throw new InvalidOperationException(errorTemplate);
            }

            return result;
        }

        private Guid ValidateGuid(string value, string errorTemplate)
        {
            if (!Guid.TryParse(value, out var result))
            {
                throw new InvalidOperationException(errorTemplate);
            }

            return result;
        }

        /// <summary>
        /// Parses a 0/1 flag: "1" gives true and "0" gives false. "2" throws the out-of-range
        /// message, and "yes" throws the not-an-integer message. Blank input returns defaultValue
        /// only when allowBlank is set; otherwise it reaches int.TryParse and fails there.
        /// </summary>
        private bool ValidateBool(string value, string nonIntErrorTemplate, string outOfRangeErrorTemplate, bool allowBlank, bool defaultValue)
        {
            if (allowBlank && string.IsNullOrWhiteSpace(value))
            {
                return defaultValue;
            }

            var number = ValidateInt(value, nonIntErrorTemplate);
            if (number != 0 && number != 1)
            {
                throw new InvalidOperationException(outOfRangeErrorTemplate);
            }

            return number == 1;
        }
    }
}
