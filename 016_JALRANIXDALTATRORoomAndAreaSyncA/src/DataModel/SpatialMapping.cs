/*
 * Pairs at most one room with at most one area. Either side may be null on its own, so a room
 * without an area, or the reverse, is a valid mapping.
 */
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Localization;
using System;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel
{
    public class SpatialMapping
    {
        #region Properties
        public SpatialElementData Room { get; }

        public SpatialElementData Area { get; }
        #endregion

        #region Constructor

        public SpatialMapping(SpatialElementData room, SpatialElementData area)
        {
            // The only rejected null case is when both sides are missing.
            if (room == null && area == null)
            {
                throw new InvalidOperationException(RoomAndAreaSyncResources.Error_RoomAndAreaNotSet);
            }
            // IsRoom decides which side an element may take, so an element put on the wrong side
            // throws instead of being stored.
            if (room != null && !room.IsRoom)
            {
                throw new InvalidOperationException("Area was passed as a room");
            }
            if (area != null && area.IsRoom)
            {
                throw new InvalidOperationException("Room was passed as an area");
            }
            Room = room;
            Area = area;
        }
        #endregion
    }
}
