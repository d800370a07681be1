/*
 * A Revit external command that calls UIUtility.ShowAbout and always returns Succeeded, using
 * nothing from the command data.
 */
using JALRANIX.DALTATRO.Common.Core;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.Common.App
{
    [Transaction(TransactionMode.Manual)]
    public class CmdAbout : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIUtility.ShowAbout();

            return Result.Succeeded;
        }
    }
}
