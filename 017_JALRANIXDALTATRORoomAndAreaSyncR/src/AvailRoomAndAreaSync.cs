using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit
{
    /// <summary>
    /// Rooms and areas exist only in projects, so the commands need an open project document.
    /// </summary>
    public class AvailRoomAndAreaSync : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return applicationData.ActiveUIDocument != null && !applicationData.ActiveUIDocument.Document.IsFamilyDocument;
        }
    }
}
