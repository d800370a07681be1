/*
 * Writes Revit reference data into the ExportPath folder: a JSON list of built-in categories, a
 * CSV of parameter groups with visibility marks, and a CSV of spec type ids with their labels. It
 * can also add category names in the current UI language to a category JSON file that was exported
 * earlier. Each export is an ICommand that is enabled only while ExportPath is not blank. Every
 * file name carries the version passed to the constructor, so the language update reads the file
 * that the category export wrote for the same version. CmdClose calls the inherited
 * SendDialogClose.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.Core;
using DALTATRO.Common.RevitAPI;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.Common.App.ViewModel
{
    public class AdminVM : DialogCloser
    {
        /// <summary>
        /// The category actions wrap this in a new UIApplication to read category names from the
        /// active document.
        /// </summary>
        private readonly Application _revitApp;

        /// <summary>
        /// Used only as a file-name suffix; for example, 2026 gives RevitCategories_2026.json.
        /// </summary>
        private readonly int _revitVersion;

        private string _exportPath;
        /// <summary>
        /// The setter raises PropertyChanged only on a real change, and every export command's
        /// CanExecute reads this value.
        /// </summary>
        public string ExportPath
        {
            get => _exportPath;
            set
            {
                if (_exportPath == value)
                {
                    return;
                }

                _exportPath = value;
                OnPropertyChanged(nameof(ExportPath));
            }
        }

        /// <summary>
        /// Inserts the literal title into a localized format string taken from the resources.
        /// </summary>
        public string DialogTitle => string.Format(CommonResources.Label_DialogTitleFormat, "Admin Tools");

        public ICommand CmdCategoryExport { get; }

        public ICommand CmdGroupingExport { get; }

        public ICommand CmdParameterTypeExport { get; }

        public ICommand CmdUpdateLanguageCategories { get; }

        /// <summary>
        /// These are matched as strings against the enum name of each category to set IsDatum; a
        /// name that is not in the enum simply never matches.
        /// </summary>
        [Localizable(false)]
        private readonly List<string> _datumCategories = new List<string>
        {
            "OST_Areas",
            "OST_Grids",
            "OST_HVAC_Zones",
            "OST_Levels",
            "OST_Matchline",
            "OST_ReferenceLines",
            "OST_CLines",
            "OST_Rooms",
            "OST_VolumeOfInterest",
            "OST_MEPSpaces"
        };

        /// <summary>
        /// These are matched the same way to set IsView.
        /// </summary>
        [Localizable(false)]
        private readonly List<string> _viewCategories = new List<string>
        {
            "OST_GuideGrid",
            "OST_PlanRegion",
            "OST_Sheets",
            "OST_Viewports",
            "OST_Views"
        };

        public ICommand CmdClose { get; }

        public AdminVM(int revitVersion, Application revitApp)
        {
            _revitVersion = revitVersion;
            _revitApp = revitApp ?? throw new ArgumentNullException(nameof(revitApp));

            // The default target folder is the user's desktop.
            ExportPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // A null, empty or whitespace-only ExportPath disables all four exports.
            CmdCategoryExport = new RelayCommand(_ => ExportCategories(),
                _ => !string.IsNullOrWhiteSpace(ExportPath));
            CmdGroupingExport = new RelayCommand(_ => ExportGroupings(),
                _ => !string.IsNullOrWhiteSpace(ExportPath));
            CmdParameterTypeExport = new RelayCommand(_ => ExportParameterTypes(),
                _ => !string.IsNullOrWhiteSpace(ExportPath));
            CmdUpdateLanguageCategories = new RelayCommand(_ => UpdateCategoryLanguage(),
                _ => !string.IsNullOrWhiteSpace(ExportPath));
            CmdClose = new RelayCommand(_ => SendDialogClose());
        }

        /// <summary>
        /// Walks every BuiltInCategory value and keeps those that are valid and resolve to a
        /// category in the active document. It writes them as indented JSON, overwriting any
        /// existing file.
        /// </summary>
        private void ExportCategories()
        {
            var datList = new List<BicData>();

            foreach (BuiltInCategory id in Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>())
            {
                // An exception on one category drops only that category, so the export still
                // finishes.
                try
                {
                    if (!Category.IsBuiltInCategoryValid(id))
                    {
                        continue;
                    }

                    var cat = Category.GetCategory(new UIApplication(_revitApp).ActiveUIDocument.Document, id);

                    // A category that the document does not return is left out.
                    if (cat == null)
                    {
                        continue;
                    }

                    // The entry stores the numeric id and the document's display name, plus flags:
                    // annotation type, membership in the two lists above, and whether parameters
                    // can be bound.
                    datList.Add(new BicData(cat.Id.GetIdNumericValue(), cat.Name)
                    {
                        BicEnumValue = id.ToString(),
                        IsAnnotative = cat.CategoryType == CategoryType.Annotation,
                        IsDatum = _datumCategories.Contains(id.ToString()),
                        IsView = _viewCategories.Contains(id.ToString()),
                        AllowBoundParameters = cat.AllowsBoundParameters
                    });
                }
                catch
                {
                    // Skip invalid categories
                }
            }

            var json = JsonConvert.SerializeObject(datList, Formatting.Indented);
            var filePath = Path.Combine(ExportPath, $"RevitCategories_{_revitVersion}.json");
            File.WriteAllText(filePath, json);

            AutodeskMessagebox.Show("DALTATRO", "Successfully exported categories to " + filePath);
        }

        /// <summary>
        /// Loads the JSON written by ExportCategories for this version and sets each defined
        /// category's name under the current UI language key. It then writes the list back to the
        /// same file.
        /// </summary>
        private void UpdateCategoryLanguage()
        {
            var filePath = Path.Combine(ExportPath, $"RevitCategories_{_revitVersion}.json");

            // Without that earlier export there is nothing to update, so the method warns and
            // stops without writing.
            if (!File.Exists(filePath))
            {
                AutodeskMessagebox.Show("DALTATRO", "The file " + filePath + " does not exist", null,
                    AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return;
            }

            List<BicData> datList = JsonConvert.DeserializeObject<List<BicData>>(File.ReadAllText(filePath));

            // The language key is the two-letter code in lower case; for example, a UI culture of
            // de-DE gives "de".
            var languageKey = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower();

            foreach (BicData item in datList)
            {
                // Entries whose id is not a defined built-in category are written back unchanged.
                if (item.Id.IsBuiltInCategoryDefined())
                {
                    var cat = Category.GetCategory(new UIApplication(_revitApp).ActiveUIDocument.Document,
                        item.Id.CreateElementId());

                    item.LanguageReference[languageKey] = cat.Name;
                }
            }

            var json = JsonConvert.SerializeObject(datList, Formatting.Indented);
            File.WriteAllText(filePath, json);

            AutodeskMessagebox.Show("DALTATRO", "Successfully updated categories in " + filePath);
        }

        /// <summary>
        /// Exports every built-in parameter group that Revit reports, taking the visibility flag
        /// from the service's user-visible group data.
        /// </summary>
        private void ExportGroupings()
        {
            var fileData = new List<RevitParameterGroupData>();
            var sharedGroupData = new RevitParameterGroupService(new ListValueLocalizer()).GetAllUserVisibleGroups();

            var missingGroups = new List<RevitParameterGroupData>();

            foreach (ForgeTypeId typeId in ParameterUtils.GetAllBuiltInGroups())
            {
                // Matching is by TypeId string. A group with no match gets UiVisible false and is
                // collected into missingGroups.
                var groupData = sharedGroupData.FirstOrDefault(x => x.Id == typeId.TypeId);

                var outGroupData = new RevitParameterGroupData(typeId.TypeId, LabelUtils.GetLabelForGroup(typeId), groupData?.UiVisible ?? false);

                if (groupData == null)
                {
                    missingGroups.Add(outGroupData);
                }

                fileData.Add(outGroupData);
            }

            var csvData = new List<string>();

            // The rows are sorted by display name and written without a header. For example, a
            // visible group becomes "id,Name,x", and a hidden one has an empty third field.
            csvData.AddRange(fileData.OrderBy(x => x.DisplayName).Select(group => $"{group.Id},{group.DisplayName},{(group.UiVisible ? "x" : string.Empty)}"));

            var filePath = Path.Combine(ExportPath, $"DisplayGroups_{_revitVersion}.csv");
            File.WriteAllLines(filePath, csvData);

            // The missing groups' names are appended to the success message, one per line after a
            // heading, so the user can check their visibility by hand.
            var missingGroupList = missingGroups.Any() ? Environment.NewLine + Environment.NewLine + "The following groups were not found in existing versions and visibility may be incorrect:" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, missingGroups.Select(x => x.DisplayName)) : string.Empty;

            AutodeskMessagebox.Show("DALTATRO", $"Successfully exported display groups to {filePath}{missingGroupList}");
        }

        /// <summary>
        /// Writes one CSV row per spec type id with its label, sorted by label. The trailing comma
        /// leaves an empty third column.
        /// </summary>
        private void ExportParameterTypes()
        {
            var csvData = new Dictionary<string, string>();

            foreach (ForgeTypeId typeId in SpecUtils.GetAllSpecs())
            {
                csvData.Add(typeId.TypeId, LabelUtils.GetLabelForSpec(typeId));
            }

            var outCsv = new List<string>();

            outCsv.AddRange(csvData.OrderBy(x => x.Value).Select(kv => kv.Key + "," + kv.Value + ","));

            var filePath = Path.Combine(ExportPath, $"ParameterTypes_{_revitVersion}.csv");
            File.WriteAllLines(filePath, outCsv);

            AutodeskMessagebox.Show("DALTATRO", "Successfully exported parameter types to " + filePath);
        }
    }
}
