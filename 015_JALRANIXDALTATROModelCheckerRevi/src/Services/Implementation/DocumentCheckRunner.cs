/*
 * Runs the enabled checks of a check set against one Revit document and, on request, its linked
 * documents, adding one FileReport per document to a ReportRun. It can continue a run begun
 * elsewhere: documents already in the results are skipped, and the file position arguments place
 * its progress within a larger batch. Each document gets its own RevitFilterService and
 * CheckRunnerCore, built from check groups bound to that document. Progress is raised before and
 * after every check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI;

using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    public class DocumentCheckRunner : IDocumentCheckRunner
    {
        public event ProgressChangedDelegate ProgressChanged;

        private readonly Document _doc;

        private readonly IRevitIniService _revitIniService; 

        public DocumentCheckRunner(Document doc, IRevitIniService revitIniService)
        {
            this._doc = doc ?? throw new ArgumentNullException(nameof(doc));

            _revitIniService = revitIniService ?? throw new ArgumentNullException(nameof(revitIniService));
        }

        public ReportRun RunChecks(bool checkLinks, CheckSet checkSet, ReportRun results = null, int curFileNum = 1, int totalFiles = 1)
        {
            results = results ?? new ReportRun(checkSet, DateTime.Now);
            List<Document> docs = new List<Document> { _doc };
            if(checkLinks)
            {
                docs.AddRange(RevitUtilities.GetLinkedDocs(_doc));
            }
            // Documents whose PathName already appears in the results are dropped, so a document
            // reached twice, for example as a link of two hosts, is checked once.
            List<string> completedDocs = results.FileResults.Select(x => x.RevitFile).ToList();
            List<Document> dup = docs.Where(x => completedDocs.Contains(x.PathName)).ToList();
            if (dup.Count > 0) dup.ForEach(x => docs.Remove(x));

            // Overall progress is the share of earlier files: for file 2 of 4 it is (2 - 1) / 4 *
            // 100 = 25.
            double overallProg = ((double)curFileNum - 1) / totalFiles * 100;

            foreach (Document item in docs)
            {
                // The checks run below are taken from this report, so their results are stored in
                // this document's report.
                var fileReport = new FileReport(checkSet, item.PathName, null);

                // Per-document progress starts at 5 and the checks share 90 points. With 3 checks
                // each adds 30, ending at 95 before finalizing jumps to 100.
                double perProg = 5;
                // The host document shows its plain file name; linked documents get the link label
                // in front.
                var activeDocName = item.IsValidObject
                    && item.Equals(_doc)
                        ? Path.GetFileName(item.PathName)
                        : $"{MCResources.Label_LinkDesignator} {Path.GetFileName(item.PathName)}";
                var overallProgMessage = string.Format("({0}/{1}) {2}", curFileNum, totalFiles, activeDocName);
                ProgressChanged?.Invoke(new ProgressData(perProg, MCResources.ProgressSteps_BeginSectionChecks, overallProg, overallProgMessage));

                // Only checks with RunCheck set are run; the others are not marked with
                // CheckWasRun.
                var allChecks = fileReport.GetAllChecks().Where(x => x.RunCheck).ToList();

                double step = 90d / allChecks.Count;

                RevitFilterService revitService = new RevitFilterService(item);
                // A fresh runner is built per document because the filter service and every check
                // group are bound to that document.
                CheckRunnerCore runner = new CheckRunnerCore(item, revitService
                    , new GeneralChecks(item, this._revitIniService)
                    , new LinkChecks(item)
                    , new SettingsChecks(item)
                    , new ViewsChecks(item)
                    , new WorkShareChecks(item)
                    );

                foreach (Check check in allChecks)
                {
                    ProgressChanged?.Invoke(new ProgressData(perProg, $"{MCResources.ProgressSteps_RunningCheck}: {check.Name}", overallProg, overallProgMessage));
                    runner.RunCheck(check);
                    // The flag is set only after RunCheck returns, so a check that throws is not
                    // marked as run.
                    check.CheckResult.CheckWasRun = true;
                    perProg += step;
                    ProgressChanged?.Invoke(new ProgressData(perProg, $"{MCResources.ProgressSteps_RunningCheck}: {check.Name}", overallProg, overallProgMessage));
                }

                ProgressChanged?.Invoke(new ProgressData(perProg, $"{MCResources.ProgressSteps_Finalizing}", overallProg, overallProgMessage));
                ProgressChanged?.Invoke(new ProgressData(100, $"{MCResources.ProgressSteps_Finalizing}", overallProg, overallProgMessage));
                // The report is added only after all of its checks finish.
                results.FileResults.Add(fileReport);
            }

            return results;
        }

    }
}
