/*
 * Lists the area schemes of a Revit document as AreaSchemeData values, each holding the scheme's
 * name and its numeric element id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;
using DALTATRO.Common.RevitAPI;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit.API.Services.Implementation
{
  public class AreaSchemeService : IAreaSchemeService
  {
    private readonly Document _doc;

    /// <summary>
    /// Area scheme service constructor.
    /// </summary>
    /// <param name="doc">The Revit document.</param>
    /// <exception cref="ArgumentNullException">The document cannot be null.</exception>
    public AreaSchemeService(Document doc)
    {
      _doc = doc ?? throw new ArgumentNullException(nameof(doc));
    }

    /// <inheritdoc/>
    public IEnumerable<AreaSchemeData> GetAreaSchemes()
    {
      FilteredElementCollector collector = new FilteredElementCollector(_doc);
      // The query is lazy, so nothing is read from the document until the caller enumerates the
      // result, and the document has to still be open at that point.
      return collector.OfClass(typeof(AreaScheme)).Select(x => { return new AreaSchemeData(x.Name, x.Id.GetIdNumericValue()); });
    }
  }
}
