/*
 * Opens the manager from a Revit command. It gets the manager from the service, selects the
 * built-in or the pick list tab, sets the document kind, hooks the assign handler and shows the
 * window owned by Revit's main window. The pick list command calls ShowManager with true.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.StandardizedData.Core;
using JALRANIX.DALTATRO.StandardizedData.Revit.App;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.Commands
{
    /// <summary>
    /// Opens the classification manager on a built-in database.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdClassifications : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return ShowManager(commandData, false);
        }

        internal static Result ShowManager(ExternalCommandData commandData, bool isPickList)
        {
            var manager = ServiceManagerStandardizedData.ManagerService.GetManager();
            ServiceManagerStandardizedData.ManagerService.UpdateTabSelection(manager, isPickList);
            manager.IsProjectDocument = !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument;
            // Removing before adding leaves at most one subscription of this handler, even when
            // ShowManager runs several times on the same manager, so one assign click raises the
            // external event once.
            manager.AssignRequested -= CMApp.OnAssignRequested;
            manager.AssignRequested += CMApp.OnAssignRequested;
            ServiceManagerStandardizedData.UIManager.ShowUI(commandData.Application.MainWindowHandle);
            return Result.Succeeded;
        }
    }
}
