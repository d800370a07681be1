using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.Revit.ExternalEvents;

namespace JALRANIX.DALTATRO.ModelChecker.Revit
{
    /// <summary>
    /// Model Checker start: DALTATROApp calls OnStartup once and hooks Idling.
    /// </summary>
    public static class MCApp
    {
        // Passed to the category list and the Revit ini service; keep it the same as the value in
        // CmdRun.
        private const int CurrentYear = 2026;

        private static bool _automationStarted;

        /// <summary>
        /// Raised by the report list to store an imported report in the active model.
        /// </summary>
        public static ExternalEvent EventMcImport { get; private set; }

        /// <summary>
        /// Run files (*.xml) placed here are checked unattended once Revit is idle.
        /// </summary>
        public static string AutomatedRunFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "DALTATRO", "AutomatedRuns");

        public static void OnStartup(UIControlledApplication application)
        {
            EventMcImport = ExternalEvent.Create(new EventImportReport());

            SharedData.Log = ServiceContainer.CommonLogger;
            SharedData.PublicConfigCode = ServiceContainer.SettingService.GetSettings().ModelChecker.ApplicationCode;
            SharedData.LongRunningChecks = new List<Enums.CheckTypes> { Enums.CheckTypes.TenLargestFamilies, Enums.CheckTypes.UnusedElements };
            SharedData.CategoryDataObjects = new BuiltInCategoryRepository().GetBuiltInCategoriesForRevitVersion(CurrentYear);

            try
            {
                SharedData.AvtAuthService = new Avt.LocalService.LocalAvtAuthService();
                SharedData.AvtReportService = new AvtReportService(new Avt.LocalService.LocalReportClient());
            }
            catch (Exception ex)
            {
                Core.UIUtility.NotifyAvtStartupError(ex);
            }
        }

        /// <summary>
        /// On the first idle moment, runs the automated run files once.
        /// </summary>
        public static void Idling(object sender, IdlingEventArgs e)
        {
            if (_automationStarted)
                return;
            _automationStarted = true;

            var logger = new AutomatedRunLogger();
            try
            {
                new AutomationHandler(((UIApplication)sender).Application,
                    new AutomatedRunRepository(logger, AutomatedRunFolder),
                    new ReportExporterExcel(),
                    new ReportExporterHtml(),
                    logger,
                    new CheckSetProviderService(new PreBuiltOptionsService()),
                    new RevitIniService(new IniService(), CurrentYear)).RunAutomation();
            }
            catch (Exception ex)
            {
                logger.LogLine($"Automated run failed: {ex}");
            }
        }

        /// <summary>
        /// Writes the automated run's lines to the Model Checker log.
        /// </summary>
        private class AutomatedRunLogger : IAutomatedRunLogger
        {
            public void LogLine(string line)
            {
                SharedData.Log.AddLine(line, "MCXR");
            }
        }
    }
}
