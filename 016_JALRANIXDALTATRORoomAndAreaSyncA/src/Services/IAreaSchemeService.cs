/*
 * Supplies the area schemes, the input that ISpatialElementService.GetAreas takes.
 */
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.Services
{
    public interface IAreaSchemeService
    {
        IEnumerable<AreaSchemeData> GetAreaSchemes();
    }
}
