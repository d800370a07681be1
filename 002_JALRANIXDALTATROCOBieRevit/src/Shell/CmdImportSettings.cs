/*
 * Imports a chosen XML file into the model. The file is loaded, and the option dialog is told
 * which of the three sections (ContactList, COBieSettings, ParameterMap) it contains. Import then
 * builds a new settings document from the model's current data plus the chosen parts of the file,
 * and saves it to the model's storage. Any exception from loading, the dialog or the import is
 * shown in a message box and ends the command as Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Services.Implementation;
using JALRANIX.DALTATRO.COBie.Core.Settings;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows.Interop;
using System.Xml;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.Revit.Shell
{
    /// <summary>Reads an exported XML file and merges its contacts, settings and parameter map into the model.</summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdImportSettings : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var doc = commandData.Application.ActiveUIDocument.Document;
            if (!SharedRevit.ValidateDocument(doc)) return Result.Failed;

            var ofd = new OpenFileDialog { Filter = "XML (*.xml)|*.xml" };
            if (ofd.ShowDialog() != true) return Result.Cancelled;
            try
            {
                var xd = new XmlDocument();
                xd.Load(ofd.FileName);
                // A section counts as present when at least one element with that tag name exists
                // anywhere in the file, not only under the root.
                var vm = new ImportVM
                {
                    HasContacts = xd.GetElementsByTagName("ContactList").Count > 0,
                    HasSettings = xd.GetElementsByTagName("COBieSettings").Count > 0,
                    HasParameterMap = xd.GetElementsByTagName("ParameterMap").Count > 0
                };
                var dlg = new Dlg_ImportOptions(vm);
                new WindowInteropHelper(dlg).Owner = commandData.Application.MainWindowHandle;
                if (dlg.ShowDialog() != true) return Result.Cancelled;
                Import(doc, xd, vm);
            }
            catch (Exception ex)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short, CommonResources.DefaultText_Error, ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Contacts are matched by e-mail: Replace takes the imported list, AddIgnore adds only new
        /// ones, AddOverwrite also replaces the matching ones, Skip keeps the model's. Settings and
        /// map are taken from the file when chosen and present there.
        /// </summary>
        internal static void Import(Document doc, XmlDocument xd, ImportVM vm)
        {
            var serializer = new XmlSerializer(new BuiltInCategoryService(), new CategoryDataService(doc));
            var current = CmdExportSettings.GetCurrentData(doc);
            // The model's own contacts are the base; when none deserialize, an empty list is used
            // so imported ones can still be added.
            var contacts = serializer.DeSerializeContacts(current) ?? new ContactDialogVM();
            // Unless contact import is chosen, imported stays null and the base contacts pass
            // through unchanged whatever the mode.
            var imported = vm.ImportContacts ? serializer.DeSerializeContacts(xd) : null;
            if (imported != null && vm.ContactImportMode == ImportMode.Replace)
                contacts = imported;
            else if (imported != null && vm.ContactImportMode != ImportMode.Skip)
            {
                foreach (var c in imported.Contacts)
                {
                    var existing = contacts.Contacts.FirstOrDefault(x => string.Equals(x.EmailText, c.EmailText, StringComparison.OrdinalIgnoreCase));
                    if (existing == null)
                        contacts.Contacts.Add(c);
                    else if (vm.ContactImportMode == ImportMode.AddOverwrite)
                        contacts.Contacts[contacts.Contacts.IndexOf(existing)] = c;
                }
            }
            // Only the contacts are serialized here; the settings and map nodes are appended to
            // this document afterwards.
            var result = serializer.Serialize(contacts, null, null);
            foreach (var (tag, fromFile) in new[] { ("COBieSettings", vm.ImportSettings), ("ParameterMap", vm.ImportMapping) })
            {
                // For each section, the file's first node is used when chosen; otherwise, or when
                // the file lacks it, the model's current node is used. A section absent from both
                // is left out. ImportNode deep-copies the node into the result document so
                // AppendChild accepts it.
                var node = (fromFile ? xd.GetElementsByTagName(tag)[0] : null) ?? current.GetElementsByTagName(tag)[0];
                if (node != null)
                    result.DocumentElement.AppendChild(result.ImportNode(node, true));
            }
            // The combined document replaces what the model stores as its settings data.
            new DataRepositoryExtensibleStorage(doc).SaveSettingsData(result);
        }
    }
}
