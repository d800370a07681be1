using System;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;

/// <summary>
/// Minimal representation of a Spatial Element (Room or Area)
/// Id and Name are decoupled from Revit API types to improve test ability.
/// </summary>
public class SpatialElementData {
    /// <summary>
    /// <see langword="true"/> if this spatial element is a Room; otherwise <see langword="false"/> for an Area.
    /// </summary>
    public bool IsRoom { get; }

    /// <summary>
    /// DB ID of the spatial element.
    /// </summary>
    public long ElementId { get; }

    /// <summary>
    /// Name of the spatial element.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Number of the spatial element.
    /// </summary>
    public string Number { get; }

    /// <summary>
    /// Level of the spatial element.
    /// </summary>
    public string? LevelName { get; }

    /// <summary>
    /// Creates a new spatial element data with the given id, name and number.
    /// </summary>
    /// <param name="id">Unique DB Id of the spatial element.</param>
    /// <param name="isRoom"><see langword="true"/> if this spatial element is a Room; otherwise <see langword="false"/> for an Area.</param>
    /// <param name="name">Name value of the spatial element.</param>
    /// <param name="number">Number value of the spatial element.</param>
    /// <param name="levelName">Name of the level containing the spatial element, or <see langword="null"/> if unavailable.</param>
    /// <exception cref="ArgumentNullException"/>
    public SpatialElementData(long id, bool isRoom, string name, string number, string ?levelName) {
        ElementId = id;
        IsRoom = isRoom;
        // Only the name is checked for null; Number and LevelName are stored as given.
        Name = name ?? throw new ArgumentNullException(nameof(name));
        Number = number;
        LevelName = levelName;
    }
}
