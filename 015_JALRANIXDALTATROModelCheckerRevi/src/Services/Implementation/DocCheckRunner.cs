/*
 * Runs the enabled checks of a CheckSet against a Revit document and, when asked, its linked
 * documents. It adds one FileReport per document to a ReportRun and raises ProgressChanged as it
 * goes. A ReportRun passed in by the caller is extended rather than replaced, so results for
 * several host files can be gathered in one run. Any document whose path is already recorded there
 * is skipped. Each document gets its own RevitFilterService and CheckRunnerCore, built over that
 * document and its check-category objects, and its checks run in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    public class DocCheckRunner : IDocCheckRunner
    {
        private readonly Document _doc;
        private readonly IRevitIniService _revitIniService;

        public event ProgressChangedDelegate ProgressChanged;

        public DocCheckRunner(Document doc, IRevitIniService revitIniService)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
            _revitIniService = revitIniService ?? throw new ArgumentNullException(nameof(revitIniService));
        }

        public ReportRun Run(bool checkLinks, CheckSet checkSet, ReportRun? results = null, int curFileNum = 1, int totalFiles = 1)
        {
            results = results ?? new ReportRun(checkSet, DateTime.Now);

            var docs = new List<Document> { _doc };

            if (checkLinks)
            {
                docs.AddRange(_doc.GetLinkedDocs());
            }

            // Documents are matched to earlier reports by PathName string only, so a link shared
            // by two host files is checked and reported once.
            var completedDocs = results.FileResults.Select(x => x.RevitFile).ToList();
            var duplicateDocs = docs.Where(x => completedDocs.Contains(x.PathName)).ToList();

            if (duplicateDocs.Count > 0)
                duplicateDocs.ForEach(x => docs.Remove(x));

            // This is the file's start offset in the overall progress: file 2 of 4 gives ((2 - 1)
            // / 4) * 100 = 25.
            var fileProgressStart = (((double)curFileNum - 1) / (double)totalFiles) * 100;
            foreach (var doc in docs)
            {
                var modelReport = new FileReport(checkSet, doc.PathName);

                var currentProgress = 5d;
                var modelName = (doc.IsValidObject && doc.Equals(_doc)) ? Path.GetFileName(doc.PathName) : MCResources.Label_LinkDesignator + ' ' + Path.GetFileName(doc.PathName);
                var modelPrefix = $"({curFileNum}/{totalFiles}) {modelName}";
                ProgressChanged?.Invoke(new ProgressData(currentProgress, MCResources.ProgressSteps_BeginSectionChecks, fileProgressStart, modelPrefix));

                var allChecks = modelReport.GetAllChecks().Where(x => x.RunCheck).ToList();
                // Per-document progress starts at 5 and spreads 90 points over the enabled checks,
                // so 3 checks step through 5, 35, 65 and 95 before finalizing reports 100. With no
                // enabled checks the increment is computed but never used.
                var checkProgressIncrement = 90 / (double)allChecks.Count;

                var filters = new RevitFilterService(doc);
                var checkRunner = new CheckRunnerCore(doc, filters, new GeneralChecks(doc, _revitIniService), new LinkChecks(doc), new SettingsChecks(doc), new ViewsChecks(doc), new WorkShareChecks(doc));
                foreach (var check in allChecks)
                {
                    ProgressChanged?.Invoke(new ProgressData(currentProgress, MCResources.ProgressSteps_RunningCheck + ": " + check.Name, fileProgressStart, modelPrefix));
                    checkRunner.RunCheck(check);
                    // The check is flagged as run only after RunCheck returns.
                    check.CheckResult.CheckWasRun = true;
                    currentProgress += checkProgressIncrement;
                    ProgressChanged?.Invoke(new ProgressData(currentProgress, MCResources.ProgressSteps_RunningCheck + ": " + check.Name, fileProgressStart, modelPrefix));
                }

                ProgressChanged?.Invoke(new ProgressData(currentProgress, MCResources.ProgressSteps_Finalizing, fileProgressStart, modelPrefix));
                ProgressChanged?.Invoke(new ProgressData(100, MCResources.ProgressSteps_Finalizing, fileProgressStart, modelPrefix));
                // The report is added only after every check for this document has run.
                results.FileResults.Add(modelReport);
            }

            return results;
        }
    }
}
