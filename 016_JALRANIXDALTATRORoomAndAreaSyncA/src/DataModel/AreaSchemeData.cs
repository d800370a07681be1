using System;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;

/// <summary>
/// Minimal representation of an Area Scheme
/// Id and Name are decoupled from Revit API types to improve test ability.
/// </summary>
public class AreaSchemeData {
    /// <summary>
    /// Unique identifier of the Area Scheme (i.e. ElementId value).
    /// </summary>
    public long Id { get; }

    /// <summary>
    /// Readable name of the Area Scheme as shown in Revit.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Creates a new AreaSchemeData with the given name and id.
    /// </summary>
    /// <param name="name">Readable name of the area scheme.</param>
    /// <param name="id">Unique id of the area scheme (ElementId).</param>
    public AreaSchemeData(string name, long id) {
        // Name must not be null; Id is taken as given with no check.
        Name = name ?? throw new ArgumentNullException(nameof(name));
        Id = id;
    }
}
