/*
 * A Revit external command that opens the admin tools dialog modally, handing it an AdminVM built
 * from the running Revit application and the fixed version 2026, which names the export files.
 */
using JALRANIX.DALTATRO.Common.App.UI;
using JALRANIX.DALTATRO.Common.App.ViewModel;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.Common.App
{
    [Transaction(TransactionMode.Manual)]
    public class CmdAdmin : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var dlg = new Dlg_AdminTools(new AdminVM(2026, commandData.Application.Application));

            dlg.ShowDialog();
            return Result.Succeeded;
        }
    }
}
