/*
 * Checks a list of model files against one check set and merges the results into a single report.
 * Each file's document is passed to a DocCheckRunner, which receives the report built so far and
 * returns it. The document is then closed without saving if the lookup opened it. Files that
 * cannot be opened are recorded in errors and skipped, and runner progress is forwarded through
 * ProgressChanged.
 */
using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;

using System.Linq;
namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    public class BulkCheckRunner : IBulkCheckRunner
    {
        private readonly Autodesk.Revit.ApplicationServices.Application _revitApp;
        private readonly IRevitIniService _revitIniService;

        public BulkCheckRunner(Autodesk.Revit.ApplicationServices.Application revitApplication, IRevitIniService revitIniService)
        {
            if (revitIniService == null)
            {
                throw new ArgumentNullException(nameof(revitIniService));
            }
            _revitApp = revitApplication ?? throw new ArgumentNullException(nameof(revitApplication));
            _revitIniService = revitIniService ?? throw new ArgumentNullException(nameof(revitIniService));
        }

        public event ProgressChangedDelegate ProgressChanged;
        
        /// <summary>
        /// Run this check runner for a list of files to check
        /// </summary>
        /// <param name="files">The files that will be checked</param>
        /// <param name="checkSet">The check set to use</param>
        /// <param name="errors">Errors generated from running the check if any</param>
        /// <returns></returns>
        public ReportRun Run(
          IEnumerable<FileCheckSetting> files,
          CheckSet checkSet,
          out List<Exception> errors)
        {
            if (files == null) throw new ArgumentNullException(nameof(files));
            if (checkSet == null) throw new ArgumentNullException(nameof(checkSet));
            errors = new List<Exception>();
            // Counts only files that opened. With three files where the second fails, the models
            // run as 1 and 2, while the total passed stays 3.
            var modelNumber = 0;
            ReportRun reports = new ReportRun(checkSet, DateTime.Now);
            // The list is built once so the total file count is known for progress and the input
            // is not enumerated twice.
            var fileSettingList = files.ToList();
            foreach (var fileSetting in fileSettingList)
            {
                Autodesk.Revit.DB.Document doc;
                bool closeDoc;
                try
                {
                    doc = UtilityRevit.FindRevitDoc(_revitApp, fileSetting.FilePath, out closeDoc);
                }
                catch (Exception e)
                {
                    // The open failure is kept as the inner exception of a message naming the
                    // file, and the loop continues with the next file.
                    errors.Add(new InvalidOperationException(
                      string.Format(MCResources.Warning_OpenFailed, fileSetting.FilePath), e));
                    continue;
                }

                modelNumber++;
                var runner = new DocCheckRunner(doc, _revitIniService);
                runner.ProgressChanged += (progress) => ProgressChanged?.Invoke(progress);
                reports = runner.Run(fileSetting.CheckLinks, checkSet, reports, modelNumber, fileSettingList.Count);
                //Close the document if we opened it.
                if (closeDoc)
                    doc.Close(false);
            }

            // The final 100% progress is raised even when every file failed or the list was empty.
            // In that case the returned report is the one created above, untouched by any runner.
            ProgressChanged?.Invoke(new ProgressData(100, MCResources.ProgressSteps_Complete, 100, MCResources.ProgressSteps_FullComplete));
            return reports;
        }
    }
}
