/*
 * Turns a sync configuration into text and back, and both directions take a root for relative
 * paths.
 */
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.Services
{
    public interface IConfigurationTranslator
    {
        string TranslateConfiguration(RoomAndAreaSyncConfig config, string relativePathRoot);

        RoomAndAreaSyncConfig ParseConfiguration(string configText, string relativePathRoot);
    }
}
