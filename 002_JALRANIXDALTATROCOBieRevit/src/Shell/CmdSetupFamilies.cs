/*
 * Adds and fills COBie type parameters in families. With a family open it works on that document;
 * otherwise it works on every .rfa file below the folder chosen in the window. The view model
 * carries six type fields and the settings, taken from the project when one is active and newly
 * created otherwise. During the run the shared parameter file points at the one bundled beside the
 * assembly, and the finally block puts the previous file back. Errors from each family are
 * gathered and shown together at the end.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.Core.FamilyProcessing;
using JALRANIX.DALTATRO.COBie.Core.QC;
using JALRANIX.DALTATRO.COBie.Revit.API;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Interop;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.Revit.Shell
{
    /// <summary>
    /// Adds the COBie type parameters to the active family, or to every family under a folder, and
    /// fills them per field setting.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdSetupFamilies : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var app = commandData.Application.Application;
            var doc = commandData.Application.ActiveUIDocument?.Document;
            // Only a project document is validated; a family document, or no open document, skips
            // validation.
            var isProject = doc != null && !doc.IsFamilyDocument;
            if (isProject && !SharedRevit.ValidateDocument(doc)) return Result.Failed;

            var vm = new FamilyProcessVM
            {
                Settings = isProject ? UtilityRevit.GetDocumentRepository(doc).Settings : new SettingManager(),
                Fields = new FieldsVM(new[] { ColumnTypes.Name, ColumnTypes.Category, ColumnTypes.Description, ColumnTypes.Manufacturer, ColumnTypes.ModelNumber, ColumnTypes.ReplacementCost }
                    .Select(x => new FieldData(CobieSheets.Type, x, "COBie.Type." + x))),
            };
            // The project's type naming uses project fields; the families get the family-document naming.
            if (isProject) vm.Settings.NamingType = new NamingConfiguration(NamingTypes.Types, false);
            var win = new Wnd_FamilyProcessing(vm);
            new WindowInteropHelper(win).Owner = commandData.Application.MainWindowHandle;
            if (win.ShowDialog() != true) return Result.Cancelled;

            var prog = new Dlg_Progress(string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_CE_Short));
            new WindowInteropHelper(prog).Owner = commandData.Application.MainWindowHandle;
            // The shared parameter file is swapped for the bundled one and restored afterwards, as in the model setup.
            var existingFile = app.SharedParametersFilename;
            var errors = new List<string>();
            try
            {
                // A missing assembly directory falls back to an empty string, leaving a relative
                // path under "Resources".
                app.SharedParametersFilename = Path.Combine(Path.GetDirectoryName(typeof(FamilySetupService).Assembly.Location) ?? string.Empty, "Resources", "COBie Extension Shared Parameters.txt");
                var df = app.OpenSharedParameterFile();
                var svc = new FamilySetupService(app);
                if (doc != null && doc.IsFamilyDocument)
                {
                    // The open family is set up in place, and its error list becomes the one
                    // reported.
                    svc.SetupFamily(doc, vm, df, out errors);
                }
                else
                {
                    // Searches all subfolders. An empty folder yields an empty list and no
                    // progress steps, and a missing folder throws and fails the command.
                    var files = Directory.GetFiles(vm.FamilyPath, "*.rfa", SearchOption.AllDirectories).ToList();
                    // Families of older versions are upgraded when saved; the backups keep the originals.
                    var invalid = svc.GetInvalidFiles(files);
                    // Answering anything but Yes to the warning cancels before any backup is made.
                    if (invalid.Any() && AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short, CommonResources.Warning_InvalidFileTitle, string.Join(Environment.NewLine, invalid),
                            AutodeskMessagebox.AutodeskMessageboxImages.Question, [AutodeskMessagebox.AutodeskMessageboxResults.Yes, AutodeskMessagebox.AutodeskMessageboxResults.No]) != AutodeskMessagebox.AutodeskMessageboxResults.Yes)
                        return Result.Cancelled;
                    // Backups are made once, before the first family is processed.
                    svc.CreateBackups(vm.FamilyPath, files);
                    prog.Show();
                    for (var i = 0; i < files.Count; i++)
                    {
                        // Progress is reported before each file, so it stays below 100: with 4
                        // files it shows 0, 25, 50 and 75.
                        prog.UpdateProgress(100.0 * i / files.Count, Path.GetFileName(files[i]));
                        // One failing family is reported and the others are still processed.
                        try
                        {
                            svc.SetupFamily(files[i], vm, df, out var famErrors);
                            errors.AddRange(famErrors);
                        }
                        catch (Exception ex)
                        {
                            errors.Add(ex.Message);
                        }
                    }
                    prog.Close();
                }
            }
            catch (Exception ex)
            {
                prog.Close();
                AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short, CommonResources.DefaultText_Error, ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
                return Result.Failed;
            }
            finally
            {
                // Runs on success, on failure and on the cancel return alike.
                app.SharedParametersFilename = existingFile;
            }
            // Errors are shown after a completed run only; cancelled and failed runs return
            // earlier.
            if (errors.Any())
            {
                var fb = new Dlg_Feedback(string.Join(Environment.NewLine, errors));
                new WindowInteropHelper(fb).Owner = commandData.Application.MainWindowHandle;
                fb.ShowDialog();
            }
            return Result.Succeeded;
        }
    }
}
