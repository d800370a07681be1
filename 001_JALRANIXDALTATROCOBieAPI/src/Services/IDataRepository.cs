using System.Xml;

namespace JALRANIX.DALTATRO.COBie.API.Services
{
    /// <summary>
    /// Where the settings and zone XML of a document are kept.
    /// </summary>
    public interface IDataRepository
    {
        void SaveSettingsData(XmlDocument data);
        XmlDocument? GetSettingsData();
        void SaveZoneData(XmlDocument data);
        XmlDocument? GetZoneData();
    }
}
