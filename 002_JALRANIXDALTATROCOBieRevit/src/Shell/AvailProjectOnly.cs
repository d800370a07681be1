using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.COBie.Revit.Shell
{
    /// <summary>
    /// Available while a project document (not a family) is active.
    /// </summary>
    public class AvailProjectOnly : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return (applicationData.ActiveUIDocument != null) && (!applicationData.ActiveUIDocument.Document.IsFamilyDocument);
        }
    }
}
