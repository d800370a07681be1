/*
 * Enables its Revit ribbon command whenever any document is active in the UI, family documents
 * included.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.Availability
{
    public class AvailAbout : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return applicationData.ActiveUIDocument != null;
        }
    }
}
