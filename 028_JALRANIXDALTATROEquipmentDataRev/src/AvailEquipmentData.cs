/*
 * Tells Revit that this command can always run, whatever the application state or the selected
 * categories.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.EquipmentData.Revit
{
    public class AvailEquipmentData : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
