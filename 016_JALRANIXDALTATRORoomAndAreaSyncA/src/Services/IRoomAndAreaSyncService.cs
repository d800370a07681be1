/*
 * Syncs rooms and areas in either direction over a set of SpatialMapping pairs, and reports
 * progress through an event.
 */
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.Services
{
    //Room - Area Sync Service
    public interface IRoomAndAreaSyncService
    {
        /// <summary>
        /// The delegate type comes from the StandardizedData services.
        /// </summary>
        event ProgressChangedDelegate ProgressChanged;
        /// <summary>
        /// Results come back through two out lists: the names of parameters that were not synced,
        /// and warning messages.
        /// </summary>
        void SyncFromRoomsToAreas(
            IEnumerable<SpatialMapping> mappedElements,
            IEnumerable<Common.API.DataModel.ParameterSetting> otherParameters,
            bool blanksOnly,
            bool syncOtherParameters,
            out List<string> notSyncedParameters,
            out List<string> warnings);
        /// <summary>
        /// Takes the same arguments as the rooms-to-areas method, so callers can switch direction
        /// without changing their setup.
        /// </summary>
        void SyncFromAreasToRooms(
            IEnumerable<SpatialMapping> mappedElements,
            IEnumerable<Common.API.DataModel.ParameterSetting> otherParameters,
            bool blanksOnly,
            bool syncOtherParameters,
            out List<string> notSyncedParameters,
            out List<string> warnings);
    }
}
