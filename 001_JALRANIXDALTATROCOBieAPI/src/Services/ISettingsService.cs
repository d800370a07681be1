using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.API.Services
{
    /// <summary>
    /// The COBie data of a document: contacts, settings and parameter map.
    /// </summary>
    public interface ISettingsService
    {
        ContactDialogVM Contacts { get; }
        SettingManager Settings { get; }
        ParameterMap ParameterMap { get; }
        /// <summary>
        /// True when the document held no settings and the defaults are in use.
        /// </summary>
        bool SettingsLoadedAsDefault { get; }
        /// <summary>
        /// Stores the contacts, settings and parameter map in the document.
        /// </summary>
        void Save();
    }
}
