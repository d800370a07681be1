/*
 * Opens the contacts window on the model's stored contact list, owned by the Revit main window.
 * The repository is saved only when the dialog is confirmed; cancelling returns Cancelled and
 * leaves the model as it was. A document that fails validation ends the command as Failed before
 * any window opens.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.COBie.Core.Contacts;
using JALRANIX.DALTATRO.COBie.Revit.API;
using System.Windows.Interop;

namespace JALRANIX.DALTATRO.COBie.Revit.Shell
{
    /// <summary>Edits the contacts stored in the model.</summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdContacts : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var doc = commandData.Application.ActiveUIDocument.Document;
            if (!SharedRevit.ValidateDocument(doc)) return Result.Failed;
            var rep = UtilityRevit.GetDocumentRepository(doc);
            // Classification requests raised by the contacts are routed to
            // SharedRevit.GetContactClassification with the running application.
            rep.Contacts.ClassificationRequested += c => SharedRevit.GetContactClassification(c, commandData.Application);

            var win = new Wnd_Contacts(rep.Contacts, rep.Settings);
            new WindowInteropHelper(win).Owner = commandData.Application.MainWindowHandle;
            if (win.ShowDialog() != true) return Result.Cancelled;

            // The repository writes the contacts in its own transaction.
            rep.Save();
            return Result.Succeeded;
        }
    }
}
