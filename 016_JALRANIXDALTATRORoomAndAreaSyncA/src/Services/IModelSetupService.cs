/*
 * Declares two operations on a sync configuration: validating bound parameters and setting
 * defaults.
 */
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.Services
{
    public interface IModelSetupService
    {
        void ValidateBoundParameters(RoomAndAreaSyncConfig config);
        void SetDefaults(RoomAndAreaSyncConfig config);
    }
}
