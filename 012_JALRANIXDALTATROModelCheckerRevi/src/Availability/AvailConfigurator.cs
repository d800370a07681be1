/*
 * Keeps its ribbon command available at all times, even with no document open.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.Availability
{
    public class AvailConfigurator : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
