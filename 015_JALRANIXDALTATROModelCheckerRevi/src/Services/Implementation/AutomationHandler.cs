/*
 * Runs queued automated model checks. Each run file from the repository has its models checked in
 * turn, and the repository then cleans up that file using its cleanup option. For each model, the
 * Revit document is fetched once and every check set is run against it. The report is stored in
 * the document, and optional Excel and HTML exports are written. The document is closed afterwards
 * only when the lookup flagged it as opened for this run. Progress and errors go to the injected
 * run logger.
 */
using JALRANIX.DALTATRO.Common.API.Services;
using Autodesk.Revit.ApplicationServices;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using System;
using System.IO;
using System.Linq;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    public class AutomationHandler : IAutomationHandler
    {
        private readonly Autodesk.Revit.ApplicationServices.Application _revitApp;
        private readonly IAutomatedRunRepository _repository;
        /// <summary>
        /// Both exporters share one interface, so only the order of the constructor arguments
        /// decides which one writes Excel and which writes HTML. Swapping the two arguments swaps
        /// the output formats.
        /// </summary>
        private readonly IReportExporter _excelExporter;
        private readonly IReportExporter _htmlExporter;
        private readonly IAutomatedRunLogger _log;
        private readonly ICheckSetProviderService _checkSetService;
        private readonly IRevitIniService _revitIniService;


        /// <summary>
        /// Every dependency is required: a null for any of them throws ArgumentNullException here
        /// rather than failing later during a run.
        /// </summary>
        public AutomationHandler(
            Autodesk.Revit.ApplicationServices.Application revitApp,
            IAutomatedRunRepository repository,
            IReportExporter excelExporter,
            IReportExporter htmlExporter,
            IAutomatedRunLogger logger,
            ICheckSetProviderService checkSetService,
            IRevitIniService revitIniService)
        {
            _revitApp = revitApp ?? throw new ArgumentNullException(nameof(revitApp));
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _excelExporter = excelExporter ?? throw new ArgumentNullException(nameof(excelExporter));
            _htmlExporter = htmlExporter ?? throw new ArgumentNullException(nameof(htmlExporter));
            _log = logger ?? throw new ArgumentNullException(nameof(logger));
            _checkSetService = checkSetService ?? throw new ArgumentNullException(nameof(checkSetService));
            _revitIniService = revitIniService ?? throw new ArgumentNullException(nameof(revitIniService));
        }

        /// <summary>
        /// Run all automation listed for this user
        /// </summary>
        public void RunAutomation()
        {
            _log.LogLine("Checking for automated runs");

            var automatedRuns = _repository.GetAutomatedRuns().ToList();
            _log.LogLine($"Found {automatedRuns.Count} automated run files");

            foreach (var autoFile in automatedRuns)
            {
                _log.LogLine("Starting automation file " + autoFile.FilePath);
                foreach (var modelRun in autoFile.Models)
                {
                    _log.LogLine("Starting model " + modelRun.ModelPath + " in run file " + autoFile.FilePath);

                    // A failure to open a document or run a check set is caught and logged inside
                    // RunSingleModel. A null model throws out of it instead, which ends this loop
                    // and skips CleanUpRun for this and all later run files.
                    RunSingleModel(modelRun);
                }

                _log.LogLine($"Completed automation file " + autoFile.FilePath + ", starting clean up");
                _repository.CleanUpRun(autoFile.FilePath, autoFile.CleanupOption);
            }
        }

        /// <summary>
        /// Run all automated checks on a single model
        /// </summary>
        /// <param name="model"></param>
        private void RunSingleModel(AutomatedRunModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            Autodesk.Revit.DB.Document doc;
            bool openedByUs;

            try
            {
                // The lookup sets openedByUs, and that flag alone decides whether this method
                // closes the document later. A document for which it is false is left open.
                doc = UtilityRevit.FindRevitDoc(_revitApp, model.ModelPath, out openedByUs);
            }
            catch (Exception e)
            {
                //We don't want to run any checks at all if the doc is not available.
                _log.LogLine($"Error getting document for model {model.ModelPath}: {e}");
                return;
            }

            foreach (var checkSetRun in model.CheckSets)
            {
                try
                {
                    _log.LogLine("Starting check set at " + checkSetRun.CheckSetPath + " for model " + model.ModelPath);
                    RunSingleAutomation(checkSetRun, doc);
                }
                catch (Exception e)
                {
                    _log.LogLine($"Error running check set {checkSetRun.CheckSetPath} for model {model.ModelPath}: {e}");
                    // The first failing check set skips the remaining sets for this model. The
                    // close below still runs, so a document opened here is closed.
                    break;
                }
            }

            // Close(true) saves the document, keeping the report stored by RunSingleAutomation. If
            // saving throws, the document is closed without saving, so the report written into it
            // is lost.
            if (openedByUs)
            {
                _log.LogLine("Closing Model " + model.ModelPath);
                try
                {
                    doc.Close(true);
                }
                catch (Exception e)
                {
                    _log.LogLine($"There was an error closing and saving the model, report will not be saved.\n{e}");
                    doc.Close(false);
                }

            }
        }

        private void RunSingleAutomation(AutomatedRunCheckSet checkSetRun, Autodesk.Revit.DB.Document doc)
        {
            if (checkSetRun == null)
                throw new ArgumentNullException(nameof(checkSetRun));
            if (doc == null)
                throw new ArgumentNullException(nameof(doc));

            var checkSetPath = checkSetRun.CheckSetPath;
            CheckSet checkSet;
            if (checkSetRun.IsAttachedCheckSet)
            {
                _log.LogLine("Check set is attached, getting attached check set");
                var fileLocationRepo = new FileLocationRepository(doc);
                checkSetPath = fileLocationRepo.GetCurrentFileLocation();
                if (string.IsNullOrWhiteSpace(checkSetPath))
                {
                    _log.LogLine("Check set was set to run attached but no check set path was found in the model");
                    // An attached run with no stored path returns without running checks, saving a
                    // report or exporting, and RunSingleModel moves on to the next check set.
                    return;
                }

                checkSet = _checkSetService.GetCheckSet(checkSetPath);
                var runStateRepo = new RunStateRepository(doc);
                var state = runStateRepo.GetRunState();
                // Run state saved in the model, when present, is applied to the loaded check set
                // before the run. Non-attached runs skip this step.
                if (state != null)
                {
                    ModelChecker.API.Utility.SetCheckSetFromRunState(checkSet, state);
                }
            }
            else
            {
                checkSet = _checkSetService.GetCheckSet(checkSetPath);

            }

            var checkRunner = new DocCheckRunner(doc, _revitIniService);

            checkRunner.ProgressChanged += (progress) => _log.LogLine($"Check Progress: {progress.FilePercent}% {progress.FileDescription} | {progress.StepPercent}% {progress.StepDescription}");
            // The run gets null where BulkCheckRunner passes its accumulated report, and 1 of 1 as
            // the model number and model count.
            _log.LogLine("Starting check run");
            //Finally run the files
            var report = checkRunner.Run(
            checkSetRun.CheckLinks,
            checkSet,
            null,
            1, 1);

            _log.LogLine($"Check run complete, storing as last check");
            // Store it in the Model Doc so it's the last report on that doc
            var reportRepo = new ReportRunRepository(doc);
            // The report is saved into the document before the exports, so a failed export still
            // leaves it in the model. For a document opened by this run, it reaches the file only
            // through the saving close in RunSingleModel.
            reportRepo.SaveRun(report);
            _log.LogLine($"Report saved, checking exports");

            // One timestamp per check set names both exports. The format uses underscores instead
            // of colons, which Windows file names do not allow, and the hour has no leading zero.
            var date = DateTime.Now.ToString("yyyy-MM-dd H_mm_ss");

            if (checkSetRun.ExportExcel)
            {
                var dir = Path.GetDirectoryName(checkSetRun.ExcelExportPath);
                var name = Path.GetFileNameWithoutExtension(checkSetRun.ExcelExportPath);
                if (dir == null)
                    throw new InvalidOperationException("Directory could not be determined from given path");
                var file = Path.Combine(dir, name + " " + date + ".xlsx");
                _log.LogLine("Exporting Excel to " + file);

                // Export failures are logged and swallowed, so the HTML export and the remaining
                // check sets still run.
                try
                {
                    _excelExporter.Export(report, new ExportOptions()
                    {
                        ExportLocation = file,
                        ExportLists = true
                    });
                }
                catch (Exception e)
                {
                    _log.LogLine($"Error in Excel export: {e}");
                }
            }

            if (checkSetRun.ExportHtml)
            {
                // A missing HTML folder throws rather than being logged, so it ends this model's
                // remaining check sets. The output goes into a new subfolder named by the
                // timestamp.
                var htmlFolder = checkSetRun.HtmlExportFolder ??
                           throw new InvalidOperationException("HTML folder was not set when trying to export");
                var dir = Path.Combine(htmlFolder, date);
                _log.LogLine("Exporting HTML to " + dir);

                try
                {
                    _htmlExporter.Export(report, new ExportOptions()
                    {
                        ExportLocation = dir,
                        ExportLists = true
                    });
                }
                catch (Exception e)
                {
                    _log.LogLine($"Error in HTML export: {e}");
                }
            }

            _log.LogLine("Completed Check Set");
        }
    }
}
