using System;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.ExternalEvents
{
    /// <summary>
    /// Stores CurrentRun as the last report of the active document. The report list sets the run
    /// and raises MCApp.EventMcImport, so the write happens inside a valid API context.
    /// </summary>
    public class EventImportReport : IExternalEventHandler
    {
        public static ReportRun CurrentRun { get; set; }

        public void Execute(UIApplication app)
        {
            try
            {
                // The repository opens its own transaction for the write.
                new ReportRunRepository(app.ActiveUIDocument.Document).SaveRun(CurrentRun);
            }
            catch (Exception ex)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, CommonResources.Warning_FailedTitle,
                    string.Format(MCResources.Warning_SaveFailed, ex.Message), AutodeskMessagebox.AutodeskMessageboxImages.Error);
            }
        }

        public string GetName()
        {
            return nameof(EventImportReport);
        }
    }
}
