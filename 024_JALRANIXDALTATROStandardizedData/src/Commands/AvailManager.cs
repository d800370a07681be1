/*
 * Revit enables the command only while a document is open in the UI, using the availability check
 * below.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.Commands
{
    /// <summary>
    /// The manager needs an open document.
    /// </summary>
    public class AvailManager : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // ActiveUIDocument is null when no document is open.
            return applicationData.ActiveUIDocument != null;
        }
    }
}
