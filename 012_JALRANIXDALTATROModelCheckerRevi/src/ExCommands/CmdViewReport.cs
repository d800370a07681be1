/*
 * Opens a modeless report list for the active document, seeded with the first report run stored in
 * that document and the current model id. Each report view model raises ShowElement, which
 * Dlg_ShowElement answers by showing that element in Revit. Handlers are detached and reattached
 * whenever the list swaps its local or file run, so each run keeps one handler. Opening a report
 * goes through ShowReportDialog, and importing hands the run to an external event. Closing the
 * list unhooks its handlers.
 */
using System;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using JALRANIX.DALTATRO.ModelChecker.Core;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.Revit.ExternalEvents;
using System.Windows.Interop;
using System.Windows;


namespace JALRANIX.DALTATRO.ModelChecker.Revit.ExCommands
{
    [Transaction(TransactionMode.Manual)]
    public class CmdViewReport : IExternalCommand
    {
        private UIApplication _revitApp;
        private IReportRunRepository _runRepository;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            // Only metric is told apart from every other unit system; the result goes into shared
            // state for other code to read.
            SharedData.UseMetric = (doc.DisplayUnitSystem == DisplayUnit.METRIC);

            ReportRun currentRun;
            try
            {
                _runRepository = new ReportRunRepository(doc);
                // Only the first stored run is shown, and it is null when the document holds none.
                currentRun = _runRepository.GetStoredRuns().FirstOrDefault();
            }
            catch (Exception x)
            {
                AutodeskMessagebox.Show(
                    CommonResources.Application_Title_MC_Short,
                    MCResources.Warning_ReadFailed, x.Message,
                    AutodeskMessagebox.AutodeskMessageboxImages.Error);
                // A repository or read failure shows an error box and ends the command before any
                // window is built.
                return Result.Failed;
            }
            _revitApp = commandData.Application;

            string currentModelId = new ModelIdService(doc).GetCurrentModelId();

            ReportRunVM runVM = (currentRun == null) ? null : new ReportRunVM(currentRun, SharedData.AvtReportService);
            // When no result is active, the first file result becomes active; a run without file
            // results keeps a null active result.
            if (currentRun != null && currentRun.ActiveResult == null && currentRun.FileResults.Count > 0)
            {
                currentRun.ActiveResult = currentRun.FileResults[0];
            }
            if (runVM != null)
                runVM.ShowElement += Dlg_ShowElement;

            ReportListVM vm = new ReportListVM(SharedData.AvtAuthService, SharedData.AvtReportService, currentModelId)
            {
                LocalReportRun = runVM
            };
            vm.PropertyChanged += (o, args) =>
            {
                switch (args.PropertyName)
                {
                    case "LocalReportRun":
                        {
                            if (vm.LocalReportRun != null)
                            {
                                // Removing before adding means a run that is assigned again still
                                // ends up with exactly one handler, so one click shows the element
                                // once.
                                vm.LocalReportRun.ShowElement -= Dlg_ShowElement;
                                vm.LocalReportRun.ShowElement += Dlg_ShowElement;
                            }
                            break;
                        }
                    case "FileReportRun":
                        {
                            if (vm.FileReportRun != null)
                            {
                                vm.FileReportRun.ShowElement -= Dlg_ShowElement;
                                vm.FileReportRun.ShowElement += Dlg_ShowElement;
                            }
                            break;
                        }
                }
            };

            vm.ShowReport += ShowReportDialog;
            vm.ImportReport += reportRun =>
            {
                // The run is passed through a static field because Raise takes no arguments; the
                // import runs when Revit later handles the event, not during this call.
                EventImportReport.CurrentRun = reportRun.Run;
                MCApp.EventMcImport.Raise();
            };

            Wnd_ReportList dlg = new Wnd_ReportList(vm);
            // Making Revit's main window the owner keeps this modeless dialog above it.
            new WindowInteropHelper(dlg).Owner = _revitApp.MainWindowHandle;
            // Detaching on close stops the view models from calling back into this command once
            // the list is gone.
            dlg.Closed += delegate (object sender, EventArgs args)
            {
                vm.ShowReport -= ShowReportDialog;
                if (vm.LocalReportRun != null)
                    vm.LocalReportRun.ShowElement -= Dlg_ShowElement;
                if (vm.FileReportRun != null)
                    vm.FileReportRun.ShowElement -= Dlg_ShowElement;
            };
            // Show does not block, so the command returns success while the window stays open.
            dlg.Show();
            return Result.Succeeded;
        }

        /// <summary>
        /// Shows the dialog window with the report.
        /// </summary>
        private void ShowReportDialog(ReportRunVM run)
        {
            if (run == null)
                throw new ArgumentNullException("run");
            // Same default as in Execute, since a run from the list may arrive with no active
            // result.
            if (run.Run.ActiveResult == null && run.Run.FileResults.Count > 0)
            {
                run.Run.ActiveResult = run.Run.FileResults[0];
            }
            Wnd_Report dlg = new Wnd_Report(run);
            new WindowInteropHelper(dlg).Owner = _revitApp.MainWindowHandle;
            // Remove-then-add keeps a single handler when the same run is opened more than once.
            run.ShowElement -= Dlg_ShowElement;
            run.ShowElement += Dlg_ShowElement;
            dlg.Show();
        }

        private void Dlg_ShowElement(long elemId)
        {
            // Uses whichever document is active when the element is requested, which may not be
            // the one the report was read from.
            UIUtilityRevit.ShowElement(elemId, _revitApp.ActiveUIDocument.Document);
        }
    }
}
