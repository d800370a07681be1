/*
 * Lists rooms, and the areas of a given area scheme, both as SpatialElementData items.
 */
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.Services
{
    public interface ISpatialElementService
    {
        IEnumerable<SpatialElementData> GetRooms();

        IEnumerable<SpatialElementData> GetAreas(AreaSchemeData areaScheme);
    }
}
