using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.Availability
{
    /// <summary>
    /// This is where we deside that command RUN is avialbale from the ribbon, or not
    /// </summary>
    public class AvailRun : IExternalCommandAvailability
    {
        /// <summary>
        /// Requires an open document that is not a family document. Ribbon availability is
        /// re-evaluated as the active document changes.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return (applicationData.ActiveUIDocument != null) && (!applicationData.ActiveUIDocument.Document.IsFamilyDocument);
        }
    }
}
