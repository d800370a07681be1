/*
 * Finds the rooms or spaces that hold a family instance, using per-category settings to pick
 * between rooms and spaces. GetRoomOrSpace first asks the instance itself, using the phase the
 * instance was created in when that phase resolves. If that gives nothing and the instance has a
 * usable point, it calls GetRoomFromPoint, which scans every room or space in the document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

using JALRANIX.DALTATRO.COBie.API.DataModel;

using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;

public class RoomLocationService : IRoomLocationService
{
    /// <summary>
    /// Returns an empty list when no category setting matches the instance's category id. The
    /// setting's AsRoom flag picks the branch: true resolves rooms, false resolves MEP spaces.
    /// </summary>
    public List<SpatialElement> GetRoomOrSpace(FamilyInstance fi, SettingManager settings)
    {
        var cat = settings.CategorySettings.FirstOrDefault(x => x.BicId == fi.Category.Id.GetIdNumericValue());
        if (cat == null)
        {
            return [];
        }       

        // If the created phase does not resolve to a Phase, the phase-less Room, ToRoom, FromRoom
        // and Space properties are read instead of the phase-specific getters.
        var phase = fi.Document.GetElement(fi.CreatedPhaseId) as Phase;
        if (cat.AsRoom)
        {
            // Doors and windows always yield exactly two entries, the to-room first and the
            // from-room second, and either entry may be null.
            if (fi.Category.Id.GetIdNumericValue() == (BuiltInCategory.OST_Doors).GetBicNumericValue() ||
                fi.Category.Id.GetIdNumericValue() == (BuiltInCategory.OST_Windows).GetBicNumericValue())
            {
                Room? toRoom = null;
                try
                {
                    toRoom = phase == null ? fi.ToRoom : fi.get_ToRoom(phase);
                }
                catch
                {
                    // If error "ToRoom location is not defined" then pass it.
                }

                Room? fromRoom = null;
                try 
                {
                    fromRoom = phase == null ? fi.FromRoom : fi.get_FromRoom(phase);
                }
                catch
                {
                    // If error "FromRoom location is not defined" then pass it.
                }
                
                return [toRoom, fromRoom];
            }

            Room? room = null;
            try
            {
                room = phase == null ? fi.Room : fi.get_Room(phase);
            }
            catch
            {
                // If error "Fixture is not placed in a room or space" then pass it.
            }

            // Point fallback: the spatial calculation point wins over the location point when both
            // exist. For example, a fixture with a calculation point is tested at that point even
            // though it also has a LocationPoint.
            if (room == null && (fi.Location is LocationPoint || fi.HasSpatialElementCalculationPoint))
            {
                var point = fi.HasSpatialElementCalculationPoint
                    ? fi.GetSpatialElementCalculationPoint()
                    : ((LocationPoint)fi.Location).Point;
                // If no room contains the point, the list holds a single null entry, not an empty
                // list.
                return [GetRoomFromPoint(point!, fi.Document, true) as Room];
            }
            // This can also be a single null entry when the lookup failed and there is no point to
            // test.
            return [room];
        }
        else
        {
            // Unlike the room branch, the space branch never returns null entries; a missing space
            // gives an empty list.
            Space? space = null;
            try
            {
                space = phase == null ? fi.Space : fi.get_Space(phase);
            }
            catch
            {
                // If error "Fixture is not placed in a room or space" then pass it.
            }

            if (space == null && (fi.Location is LocationPoint || fi.HasSpatialElementCalculationPoint))
            {
                var pnt = fi.HasSpatialElementCalculationPoint
                    ? fi.GetSpatialElementCalculationPoint()
                    : ((LocationPoint)fi.Location).Point;
                Element? roomByPoint = GetRoomFromPoint(pnt!, fi.Document, false);
                if (roomByPoint != null)
                    return [roomByPoint as SpatialElement];
                return [];
            }
            return space != null ? [space] : [];
        }
    }

    /// <summary>
    /// Collects every SpatialElement and keeps only Rooms or only Spaces, as lookInRooms says. It
    /// returns the first one whose containment test accepts the point, or null. When areas overlap,
    /// the collector's order decides which one wins.
    /// </summary>
    private static Element? GetRoomFromPoint(XYZ? pnt, Document doc, bool lookInRooms)
    {
        if (lookInRooms)
        {
            return new FilteredElementCollector(doc)
                .OfClass(typeof(SpatialElement))
                .Where(x => x is Room)
                .ToList()
                .Cast<Room>().FirstOrDefault(x => x.IsPointInRoom(pnt));
        }

        return new FilteredElementCollector(doc)
                .OfClass(typeof(SpatialElement))
                .Where(x => x is Space)
                .ToList()
                .Cast<Space>().FirstOrDefault(x => x.IsPointInSpace(pnt));
    }
}
