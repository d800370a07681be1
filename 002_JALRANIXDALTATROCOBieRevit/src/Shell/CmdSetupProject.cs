/*
 * Lets the user edit the COBie settings, then runs the model setup behind a progress window and
 * lists any warnings it returns. The parameter map's browse requests are answered while the
 * settings window is open. The window must be confirmed before setup runs; cancelling returns
 * Cancelled without setup. An exception from setup closes the progress window, is shown in a
 * message box and fails the command.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.COBie.Core.QC;
using JALRANIX.DALTATRO.COBie.Core.Settings;
using JALRANIX.DALTATRO.COBie.Revit.API;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using System;
using System.Linq;
using System.Windows.Interop;

namespace JALRANIX.DALTATRO.COBie.Revit.Shell
{
    /// <summary>Edits the COBie settings, then adds the COBie parameters and schedules to the model.</summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdSetupProject : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var doc = commandData.Application.ActiveUIDocument.Document;
            if (!SharedRevit.ValidateDocument(doc)) return Result.Failed;
            var rep = UtilityRevit.GetDocumentRepository(doc);

            // Saving in the window stores the settings through the repository, before the setup
            // reads them back from the model.
            var win = new Wnd_Settings(rep.Settings);
            new WindowInteropHelper(win).Owner = commandData.Application.MainWindowHandle;
            // A mapping field's "..." offers the model's parameter names; the chosen one goes into
            // the field.
            rep.ParameterMap.BrowseParametersRequested += field =>
            {
                // Parameter names from all mapped categories are flattened, de-duplicated and
                // sorted, so a name found in two categories is offered once.
                var items = new CategoryParameterDataService(doc, new BuiltInCategoryService()).GetParameterData(rep.ParameterMap.Mappings)
                    .SelectMany(x => x.Children).Select(x => x.ParamName).Distinct().OrderBy(x => x).Select(x => new ParamCheck { Name = x }).ToList();
                // The selection dialog is owned by the settings window. The first checked name
                // wins, and the field is left unchanged if nothing is selected or the dialog is
                // cancelled.
                if (new Dlg_ParamSelection { DataContext = items, Owner = win }.ShowDialog() == true && items.FirstOrDefault(x => x.IsSelected) is { } p)
                    field.Text = p.Name;
            };
            if (win.ShowDialog() != true) return Result.Cancelled;

            var prog = new Dlg_Progress(string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_CE_Short));
            new WindowInteropHelper(prog).Owner = commandData.Application.MainWindowHandle;
            try
            {
                var svc = new ModelSetupService();
                svc.ProgressChanged += prog.UpdateProgress;
                prog.Show();
                svc.SetupModel(doc, out var warnings);
                prog.Close();
                // Warnings do not fail the command; they are shown after the progress window has
                // closed.
                if (warnings.Any())
                {
                    var fb = new Dlg_Feedback(string.Join(Environment.NewLine, warnings));
                    new WindowInteropHelper(fb).Owner = commandData.Application.MainWindowHandle;
                    fb.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                prog.Close();
                AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short, CommonResources.DefaultText_Error, ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
                return Result.Failed;
            }
            return Result.Succeeded;
        }
    }
}
