using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;

/// <summary>
/// Representation of a Room/Area Sync configuration
/// </summary>
public class RoomAndAreaSyncConfig : ConfigurationBase {
    /// <summary>
    /// Required configuration property. Must be (SD).
    /// </summary>
    public override string ApplicationCode => "SD";

    /// <summary>
    /// Required configuration property. Must be set to a valid shared parameter file. Builds shared parameter definitions and bindings between the model and the shared parameter file via
    /// <see cref="RoomAndAreaSyncConfigService.SetupProject(JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel.RoomAndAreaSyncConfig,bool)"/>.
    /// </summary>
    public SharedParameterFileData SharedParameterFile { get; set; } = null!;

    /// <summary>
    /// Required configuration property. Can be an empty list but parameters should be added before setup. Used to select which parameters will be synced between Rooms and/or Areas via
    /// <see cref="RoomAndAreaSyncConfigService.SyncData(JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel.RoomAndAreaSyncConfig,double)"/>.
    /// Actual values that are synced are read from <see cref="SyncedParameters"/>.
    /// </summary>
    public List<SharedParameterData> SyncedParameters { get; }

    /// <summary>
    /// Toggles whether Rooms are compared against areas
    /// </summary>
    public bool ApplyToRooms { get; set; }

    /// <summary>
    /// Toggles whether Areas are compared against rooms
    /// </summary>
    public bool ApplyToAreas { get; set; }

    /// <summary>
    /// List of user-specified data values and their typed equivalents. Used to configure how data is used during sync and export operations for parameters that may be unique to Rooms or Areas.
    /// Example: ProgramId on a room, typically want an area equivalent but wouldn't want to overwrite a user value for ProgramId on an area in cases where there isn't a mapping.
    /// </summary>
    public List<ParameterSetting> OtherParameters { get; }

    /// <summary>
    /// Constructor to initialize the config
    /// </summary>
    public RoomAndAreaSyncConfig() {
        // Both lists start empty and have no setters, so callers fill them in place and never
        // replace them.
        OtherParameters = [];
        SyncedParameters = [];
    }
}
