using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.Core;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation;
using System.Windows.Interop;
using Dlg_Progress = JALRANIX.DALTATRO.ModelChecker.Core.UI.Dlg_Progress;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.ExCommands
{
    /// <summary>
    /// Runs the model's check set on the files picked in the run options, stores the run as the
    /// model's last report and shows it.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdRun : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Passed to the Revit ini service; keep it the same as the value in MCApp.
            int currentYear = 2026;

            UIApplication uiApp = commandData.Application;
            Document doc = uiApp.ActiveUIDocument.Document;

            CheckSet checkSet;
            // A read error ends the command as Failed. A null set ends it as Cancelled after a
            // warning, and no dialog opens.
            try
            {
                checkSet = CmdSetup.GetStoredCheckSet(new CheckSetProviderService(new PreBuiltOptionsService()),
                    new FileLocationRepository(doc), new RunStateRepository(doc));
            }
            catch (Exception x)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_ConfigReadFailed, x.Message,
                    AutodeskMessagebox.AutodeskMessageboxImages.Error);
                return Result.Failed;
            }
            if (checkSet == null)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_NoConfigurationTitle,
                    MCResources.Warning_NoConfiguration, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return Result.Cancelled;
            }

            var vm = new BatchVM(doc.PathName) { CheckSet = checkSet, CurrentFilePath = doc.PathName };
            var dlgOptions = new Dlg_RunOptions(vm);
            // Revit's main window owns the dialog, so the dialog stays in front of it.
            new WindowInteropHelper(dlgOptions).Owner = uiApp.MainWindowHandle;
            if (dlgOptions.ShowDialog() != true)
                return Result.Cancelled;

            var runner = new BulkCheckRunner(uiApp.Application, new RevitIniService(new IniService(), currentYear));
            var progress = new Dlg_Progress();
            new WindowInteropHelper(progress).Owner = uiApp.MainWindowHandle;
            runner.ProgressChanged += p => progress.UpdateProgress(p.StepPercent, p.StepDescription, p.FilePercent, p.FileDescription);
            progress.Show();
            ReportRun run;
            List<Exception> errors;
            // The finally closes the progress window even when Run throws. The exception then
            // leaves Execute, and no run is saved or shown.
            try
            {
                run = runner.Run(vm.FileList, checkSet, out errors);
            }
            finally
            {
                progress.Close();
            }

            // A failed save does not stop the report. The exception joins the run errors, and the
            // run is still shown.
            try
            {
                new ReportRunRepository(doc).SaveRun(run);
            }
            catch (Exception x)
            {
                errors.Add(x);
            }

            // This dialog is modal, so the user closes it before the report opens.
            if (errors.Count > 0)
            {
                var dlgErrors = new Dlg_Errors(new ErrorDialogVM(errors));
                new WindowInteropHelper(dlgErrors).Owner = uiApp.MainWindowHandle;
                dlgErrors.ShowDialog();
            }

            var runVM = new ReportRunVM(run, SharedData.AvtReportService);
            // Resolves the id against the document that is active at click time.
            runVM.ShowElement += id => UIUtilityRevit.ShowElement(id, uiApp.ActiveUIDocument.Document);
            var dlgReport = new Wnd_Report(runVM);
            new WindowInteropHelper(dlgReport).Owner = uiApp.MainWindowHandle;
            // Show is modeless, so the report stays open after Execute returns.
            dlgReport.Show();
            return Result.Succeeded;
        }
    }
}
