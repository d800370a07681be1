/*
 * Runs one check set across several Revit files and gathers every result into a single report.
 * Each file is found or opened, handed to a DocumentCheckRunner that adds to the shared ReportRun,
 * and closed again if it was opened here. Progress events from each document runner are passed on
 * through this runner's ProgressChanged. Files that fail to open are recorded in errors and
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    public class BatchCheckRunner : IBatchCheckRunner
    {
        public event ProgressChangedDelegate ProgressChanged;

        private readonly Application _revitApp;

        private readonly IRevitIniService _revitIniService;
        public BatchCheckRunner(Application revitApplication, IRevitIniService revitIniService)
        {
            if(revitIniService == null) throw new ArgumentNullException(nameof(revitIniService));
            _revitApp = revitApplication ?? throw new ArgumentNullException(nameof(revitApplication));
            _revitIniService = revitIniService ?? throw new ArgumentNullException(nameof(revitIniService));
        }

        public ReportRun RunChecks(IEnumerable<FileCheckSetting> files, CheckSet checkSet, out List<Exception> errors)
        {
            if (files == null) throw new ArgumentNullException(nameof(files));
            if (checkSet == null) throw new ArgumentNullException(nameof(checkSet));

            errors = new List<Exception>();
            int curFileNum = 0;

            ReportRun results = new ReportRun(checkSet, DateTime.Now);
            // The files are listed once so their count can serve as the progress total.
            List<FileCheckSetting> checksFiles = files.ToList();
            foreach(FileCheckSetting checkSetting in checksFiles)
            {
                Document doc;
                bool openedNewDoc;
                try
                {
                    doc = UtilityRevit.FindRevitDoc(_revitApp, checkSetting.FilePath, out openedNewDoc);
                }
                catch (Exception ex)
                {
                    // An open failure is wrapped with the file path and the loop moves on, so one
                    // bad path does not stop the batch.
                    errors.Add(new InvalidOperationException(string.Format(MCResources.Warning_OpenFailed, checkSetting.FilePath), ex));
                    continue;
                }
                // The counter rises only for files that opened, so it gives the position among
                // opened files against a total that still includes failed ones.
                curFileNum++;
                var checkRunner = new DocumentCheckRunner(doc, _revitIniService);
                checkRunner.ProgressChanged += progress => ProgressChanged?.Invoke(progress);
                // Passing the same results object into each run lets the document runner skip any
                // document whose path is already reported, such as a link shared by two host
                // files.
                results = checkRunner.RunChecks(checkSetting.CheckLinks, checkSet, results, curFileNum, checksFiles.Count);
                // Only documents opened by this call are closed, with false so changes are not
                // saved; documents that were already open stay open.
                if (openedNewDoc) doc.Close(false);
            }

            // A final 100 percent event marks the whole batch as done after the last file.
            ProgressChanged?.Invoke(new ProgressData(100, MCResources.ProgressSteps_Complete, 100, MCResources.ProgressSteps_FullComplete));
            return results;
        }
    }
}
