/*
 * Runs the COBie update command in Revit. After the document is checked, it builds a fixed list of
 * COBie fields to fill and lets the user pick fields and a contact in the update dialog. It then
 * runs UpdateService over the model inside one transaction while a progress dialog follows the
 * service's events. The contact editor can be opened from the update dialog, and confirming it
 * saves the document repository. Category and parameter errors gathered by the service are shown
 * together after the run, while any exception closes the progress dialog, shows its message and
 * ends the command as failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Localization;
using JALRANIX.DALTATRO.COBie.Core.Contacts;
using JALRANIX.DALTATRO.COBie.Core.Modify;
using JALRANIX.DALTATRO.COBie.Core.QC;
using JALRANIX.DALTATRO.COBie.Revit.API;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interop;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.Revit.Shell
{
    /// <summary>Fills the COBie parameters of the model from its own data.</summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdUpdate : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var doc = commandData.Application.ActiveUIDocument.Document;
            // A document that fails validation ends the command as failed before any repository is
            // read or dialog is shown.
            if (!SharedRevit.ValidateDocument(doc)) return Result.Failed;
            var rep = UtilityRevit.GetDocumentRepository(doc);

            // One field per case the update service handles.
            var vm = new FieldsVM(new List<FieldData>
            {
                new FieldData(CobieSheets.Common, ColumnTypes.CreatedBy, "COBie.CreatedBy"),
                new FieldData(CobieSheets.Common, ColumnTypes.CreatedOn, "COBie.CreatedOn"),
                new FieldData(CobieSheets.Common, ColumnTypes.ExternalId, "COBie.ExternalIdentifier"),
                new FieldData(CobieSheets.Facility, ColumnTypes.Name, "COBie.Facility.Name"),
                new FieldData(CobieSheets.Facility, ColumnTypes.ProjectName, "COBie.Facility.ProjectName"),
                new FieldData(CobieSheets.Floor, ColumnTypes.Name, "COBie.Floor.Name"),
                new FieldData(CobieSheets.Floor, ColumnTypes.Elevation, "COBie.Floor.Elevation"),
                new FieldData(CobieSheets.Space, ColumnTypes.Name, "COBie.Space.Name"),
                new FieldData(CobieSheets.Space, ColumnTypes.Area, "COBie.Space.GrossArea"),
                new FieldData(CobieSheets.Space, ColumnTypes.NetArea, "COBie.Space.NetArea"),
                new FieldData(CobieSheets.Type, ColumnTypes.Name, "COBie.Type.Name"),
                new FieldData(CobieSheets.Type, ColumnTypes.Category, "COBie.Type.Category"),
                new FieldData(CobieSheets.Type, ColumnTypes.Description, "COBie.Type.Description"),
                new FieldData(CobieSheets.Type, ColumnTypes.Manufacturer, "COBie.Type.Manufacturer"),
                new FieldData(CobieSheets.Type, ColumnTypes.ModelNumber, "COBie.Type.ModelNumber"),
                new FieldData(CobieSheets.Type, ColumnTypes.ReplacementCost, "COBie.Type.ReplacementCost"),
                new FieldData(CobieSheets.Component, ColumnTypes.Name, "COBie.Component.Name"),
                new FieldData(CobieSheets.Component, ColumnTypes.Space, "COBie.Component.Space"),
                new FieldData(CobieSheets.System, ColumnTypes.Name, "COBie.System.Name"),
                new FieldData(CobieSheets.System, ColumnTypes.Category, "COBie.System.Category"),
            }) { SelectedContact = rep.Contacts.Contacts.FirstOrDefault() };
            // Classification lookups that the contact data asks for are answered through the
            // running Revit application.
            rep.Contacts.ClassificationRequested += c => SharedRevit.GetContactClassification(c, commandData.Application);
            // The contact editor also picks the contact written into CreatedBy.
            vm.ShowContactsRequested += () =>
            {
                var wc = new Wnd_Contacts(rep.Contacts, rep.Settings);
                new WindowInteropHelper(wc).Owner = commandData.Application.MainWindowHandle;
                // A cancelled contact editor neither saves the repository nor changes the selected
                // contact.
                if (wc.ShowDialog() != true) return;
                // Edits made in the contact editor are kept by this save even if the update dialog
                // is later cancelled.
                rep.Save();
                vm.SelectedContact = rep.Contacts.EditingContact;
            };

            var dlg = new Dlg_Update(vm);
            // Making Revit's main window the owner keeps the dialog above Revit while it is open.
            new WindowInteropHelper(dlg).Owner = commandData.Application.MainWindowHandle;
            // Closing the update dialog without confirming leaves the model untouched.
            if (dlg.ShowDialog() != true) return Result.Cancelled;

            var prog = new Dlg_Progress(string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_CE_Short));
            new WindowInteropHelper(prog).Owner = commandData.Application.MainWindowHandle;
            // Both lists are filled by UpdateModel and read only after the transaction, so the
            // errors are reported once the run is done.
            var paramErrors = new List<string>();
            var catErrors = new List<string>();
            try
            {
                var svc = new UpdateService(doc, new RoomLocationService());
                svc.ProgressChanged += prog.UpdateProgress;
                // The progress window is shown modelessly, so it stays open while UpdateModel
                // reports to it.
                prog.Show();
                // The service sets parameters and ungroups without a transaction of its own.
                using (var t = new Transaction(doc, CobieResources.TransactionName_SetParameters))
                {
                    t.Start();
                    svc.UpdateModel(vm, rep.ParameterMap, rep.Settings, paramErrors, catErrors);
                    // If UpdateModel throws, Commit is skipped, and disposing the started
                    // transaction rolls back all its changes.
                    t.Commit();
                }
                prog.Close();
            }
            catch (Exception ex)
            {
                // The progress window is closed here too, since the exception skips the Close in
                // the try block.
                prog.Close();
                AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short, CommonResources.DefaultText_Error, ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
                return Result.Failed;
            }
            // Errors do not fail the command: the transaction is already committed and the result
            // stays Succeeded.
            if (paramErrors.Any() || catErrors.Any())
            {
                // Category errors come first, then parameter errors, one per line.
                var fb = new Dlg_Feedback(string.Join(Environment.NewLine, catErrors.Concat(paramErrors)));
                new WindowInteropHelper(fb).Owner = commandData.Application.MainWindowHandle;
                fb.ShowDialog();
            }
            return Result.Succeeded;
        }
    }
}
