/*
 * Enables its ribbon command only while a project document is active, so it stays disabled with no
 * document or with a family document open.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.Availability
{
    public class AvailConfig : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return (applicationData.ActiveUIDocument != null) &&
                   (!applicationData.ActiveUIDocument.Document.IsFamilyDocument);
        }
    }
}
