/*
 * Enables its command whenever any document, project or family, is active in the Revit UI.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


namespace JALRANIX.DALTATRO.ModelChecker.Revit.Availability
{
    class AvailSample : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return (applicationData.ActiveUIDocument != null);
        }
    }
}
