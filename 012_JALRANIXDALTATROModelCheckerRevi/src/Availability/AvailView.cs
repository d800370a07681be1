/*
 * Allows the command only for an active project document; the null check runs first so the family
 * test never dereferences null.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.Availability
{
    public class AvailView : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return ((applicationData.ActiveUIDocument != null) && (!applicationData.ActiveUIDocument.Document.IsFamilyDocument));
        }
    }
}
