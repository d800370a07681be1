/*
 * Reads rooms and areas from a Revit document and turns each into a SpatialElementData record. The
 * record holds its numeric id, a room flag, name, number, and either its level name or a marker
 * for unplaced elements. Areas can be limited to one area scheme by matching numeric ids. Both
 * queries are lazy LINQ over a FilteredElementCollector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using DALTATRO.Common.RevitAPI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit.API.Services.Implementation
{
  public class SpatialElementService : ISpatialElementService
  {
    private readonly Document _doc;

    /// <summary>
    /// Spatial element service constructor.
    /// </summary>
    /// <param name="doc">The Revit document.</param>
    /// <exception cref="ArgumentNullException">The document cannot be null.</exception>
    public SpatialElementService(Document doc)
    {
      _doc = doc ?? throw new ArgumentNullException(nameof(doc));
    }

    /// <inheritdoc/>
    public IEnumerable<SpatialElementData> GetRooms()
    {
      FilteredElementCollector collector = new FilteredElementCollector(_doc);
      // Collects every SpatialElement and keeps only Room instances, so areas and any other
      // spatial element kinds are dropped.
      return collector.OfClass(typeof(SpatialElement)).Cast<SpatialElement>().Where(x => x is Room)
        .Select(x => CreateSpatialElementData(x, true));
    }

    /// <inheritdoc/>
    public IEnumerable<SpatialElementData> GetAreas(AreaSchemeData areaScheme)
    {
      FilteredElementCollector collector = new FilteredElementCollector(_doc);
      // A null areaScheme keeps areas from all schemes. Otherwise an area is kept only when its
      // scheme's numeric id equals areaScheme.Id.
      return collector.OfClass(typeof(SpatialElement)).Cast<SpatialElement>()
        .Where(x => x is Autodesk.Revit.DB.Area area && (areaScheme == null || area.AreaScheme.Id.GetIdNumericValue() == areaScheme.Id))
        .Select(x => CreateSpatialElementData(x, false));
    }

    private SpatialElementData CreateSpatialElementData(SpatialElement element, bool isRoom)
    {
      // An element with no Location gets the unplaced marker in place of a level name, and a
      // placed element with no level gets null.
      return new SpatialElementData(
        element.Id.GetIdNumericValue(),
        isRoom,
        element.GetRealSpatialElementName(),
        element.Number,
        element.Location == null ? CMResources.Default_UnplacedElement : element.Level?.Name);
    }
  }
}
