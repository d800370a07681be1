/*
 * Pairs room and area elements into SpatialMapping objects, each holding a room, an area, or both.
 */
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.Services
{
    public interface ISpatialMappingService
    {
        IEnumerable<SpatialMapping> GetMappings(IEnumerable<SpatialElementData> rooms, IEnumerable<SpatialElementData> areas);
    }
}
