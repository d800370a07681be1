/*
 * Pairs the Revit rooms and areas named by the given data objects and returns one mapping per
 * room, plus one for each area left unpaired. GetMappings keeps only the document's spatial
 * elements whose numeric id matches a passed data object. It then tests each room for areas whose
 * location point lies inside it, and picks the nearest area when there are several.
 * GetAssociatedDataObject turns each Revit element back into its data object by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;
using DALTATRO.Common.RevitAPI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

using Mapping=JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel.SpatialMapping;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit.API.Services.Implementation
{
    #region Class: SpatialMappingService

    /// <summary>
    /// A service to get mappings between Revit and domain models.
    /// </summary>
    public class SpatialMappingService : ISpatialMappingService
    {
        #region Fields

        /// <summary>
        /// Document searched on every GetMappings call; set once in the constructor and never null.
        /// </summary>
        private readonly Document _doc;

        #endregion

        #region Constructors

        /// <summary>
        /// Ctor.
        /// </summary>
        public SpatialMappingService(
            Document doc)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
        }

        #endregion

        #region Methods - ISpatialMappingService implementation

        /// <inheritdoc />
        public IEnumerable<Mapping> GetMappings(
            IEnumerable<SpatialElementData> rooms,
            IEnumerable<SpatialElementData> areas)
        {
            // Materialized once, because both lists are scanned repeatedly inside the element
            // filters and the id lookups below.
            var roomsEnumerated = rooms.ToList();
            var areasEnumerated = areas.ToList();

            // Get all rooms and areas from Revit.
            var revitRooms = new FilteredElementCollector(_doc)
                .OfClass(typeof(SpatialElement))
                .Where(x =>
                    x is Room
                    && roomsEnumerated.Any(y =>
                        true
                        && x.Id.GetIdNumericValue() == y.ElementId))
                .Cast<Room>()
                .ToList();

            // Same id filter as for rooms; document areas with no matching data object are
            // ignored.
            var revitAreas = new FilteredElementCollector(_doc)
                .OfClass(typeof(SpatialElement))
                .Where(x =>
                    x is Area
                    && areasEnumerated.Any(y =>
                        true
                        && x.Id.GetIdNumericValue() == y.ElementId))
                .Cast<Area>()
                .ToList();

            // Map areas to rooms.
            var mappedAreas = new List<Area>();
            // Room mappings are added first in collector order, and unpaired areas are appended
            // after the loop.
            var mappings = new List<Mapping>();

            // Nothing here stops one area from being paired with several rooms, since earlier
            // pairings are not excluded from the candidates.
            foreach (var revitRoom in revitRooms)
            {
                // Build data objects for each Revit elements.
                var roomData = GetAssociatedDataObject(revitRoom, roomsEnumerated);

                // Map areas to rooms.
                var areasMappedToRoom = revitAreas
                    .Where(x =>
                        true
                        && x.Location != null
                        && x.Location is LocationPoint y
                            ? revitRoom.IsPointInRoom( y.Point )
                            : false)
                    .ToList();

                // Areas without a LocationPoint never count, since the filter treats them as
                // outside every room.
                switch (areasMappedToRoom.Count())
                {
                    // The room still yields a mapping, with a null area side.
                    case 0:
                        // Warning: room not mapped to any area!
                        mappings.Add(new Mapping(roomData, null));
                        break;

                    case 1:
                        // OK: area == room.
                        mappings.Add(new Mapping(roomData, GetAssociatedDataObject(areasMappedToRoom[0], areasEnumerated)));
                        mappedAreas.Add(areasMappedToRoom[0]);
                        break;

                    // Example: two candidate areas lie 3 and 1 units from the room's point;
                    // ordering by distance picks the one at 1. The other stays unpaired unless
                    // another room claims it.
                    default:
                        // Warning: room mapped to multiple areas (find closest area via distance).
                        var roomPoint = ((LocationPoint)revitRoom.Location).Point;
                        var closestArea = areasMappedToRoom.OrderBy(x => roomPoint.DistanceTo(((LocationPoint)x.Location).Point)).First();
                        var closeArea = GetAssociatedDataObject(closestArea, areasEnumerated);
                        mappings.Add(new Mapping(roomData, closeArea));
                        mappedAreas.Add(closestArea);
                        break;
                }
            }

            // Determine if there are any unmapped areas; i.e. area not mapped to any room
            mappings.AddRange(revitAreas
                .Where(x => !mappedAreas.Contains(x))
                .Select(area => new Mapping(null, GetAssociatedDataObject(area, areasEnumerated))));

            // The result never contains a mapping with both sides null, because every element here
            // passed the id filter.
            return mappings;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// This method gets the associated data object for a given Revit
        /// element.
        /// </summary>
        private SpatialElementData GetAssociatedDataObject(
            SpatialElement revitElement,
            IEnumerable<SpatialElementData> datas)
        {
            // For elements reached through GetMappings a match exists, because the collectors kept
            // only ids present in the lists. If several data objects share an id, the first wins.
            return datas.FirstOrDefault(x => x.ElementId == revitElement.Id.GetIdNumericValue());
        }

        #endregion
    }

    #endregion
}
