using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.Commands
{
    /// <summary>
    /// Opens the classification manager on the pick list.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdPickLists : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return CmdClassifications.ShowManager(commandData, true);
        }
    }
}
