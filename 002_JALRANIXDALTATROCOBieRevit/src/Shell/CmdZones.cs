/*
 * Opens the zone manager over the spaces and zones read from the document's extensible storage,
 * with contact emails offered as options for zones. Everything the dialog does to the model as a
 * preview is rolled back, and the zones are written back through ZoneManagerVM.Save only when the
 * user confirms.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.COBie.API.Localization;
using JALRANIX.DALTATRO.COBie.Core.Zone_Manager;
using JALRANIX.DALTATRO.COBie.Revit.API;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.COBie.Revit.Zone_Manager;
using System.Linq;
using System.Windows.Interop;

namespace JALRANIX.DALTATRO.COBie.Revit.Shell
{
    /// <summary>Manages the zones of the model and the spaces they hold.</summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdZones : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var doc = commandData.Application.ActiveUIDocument.Document;
            if (!SharedRevit.ValidateDocument(doc)) return Result.Failed;
            var rep = UtilityRevit.GetDocumentRepository(doc);
            var dataRepository = new DataRepositoryExtensibleStorage(doc);
            var connector = new ZoneConnector(doc, dataRepository);
            var spaces = connector.GetSpaces().ToList();
            var vm = new ZoneManagerVM(dataRepository, spaces, connector.GetZones(spaces), rep.Contacts.Contacts.Select(x => x.Email.Value));
            // Levels are grouped over the view model's own copies of spaces and zones, so the
            // lists the dialog edits are the ones grouped.
            vm.Levels = connector.GetLevelGroupings(vm.Spaces, vm.Zones).ToList();

            // Declared outside the group so the dialog result is still readable after the
            // rollback.
            bool? result;
            // The preview creates a view, floor types, a material and floors; all of it is undone.
            using (var tg = new TransactionGroup(doc, CobieResources.Label_Zones))
            {
                tg.Start();
                var win = new Wnd_ZoneManager(vm, connector);
                new WindowInteropHelper(win).Owner = commandData.Application.MainWindowHandle;
                result = win.ShowDialog();
                tg.RollBack();
            }
            if (result != true) return Result.Cancelled;

            // Saving comes after the rollback, so what it writes is not undone with the preview.
            vm.Save();
            return Result.Succeeded;
        }
    }
}
