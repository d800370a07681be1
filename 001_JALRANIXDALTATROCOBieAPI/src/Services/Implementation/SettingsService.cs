using System;
using System.Xml;
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.API.Services.Implementation
{
    /// <summary>
    /// Loads the COBie data stored in a document, falling back to the defaults for whatever is not
    /// stored, and stores it again on Save or when the settings ask to be saved.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        private readonly IDataRepository _dataRepository;
        private readonly XmlSerializer _serializer;

        public ContactDialogVM Contacts { get; }
        public SettingManager Settings { get; }
        public ParameterMap ParameterMap { get; }
        public bool SettingsLoadedAsDefault { get; }

        public SettingsService(IDataRepository dataRepository, XmlSerializer serializer, IDefaultSettingsService defaultSettingsService, ICategoryParameterDataService categoryParameterDataService)
        {
            _dataRepository = dataRepository ?? throw new ArgumentNullException(nameof(dataRepository));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            if (defaultSettingsService == null)
                throw new ArgumentNullException(nameof(defaultSettingsService));
            if (categoryParameterDataService == null)
                throw new ArgumentNullException(nameof(categoryParameterDataService));

            XmlDocument data = _dataRepository.GetSettingsData();
            ParameterMap = (data == null ? null : _serializer.DeSerializeParameterMap(data)) ?? defaultSettingsService.GetDefaultParameterMap();
            Contacts = (data == null ? null : _serializer.DeSerializeContacts(data)) ?? defaultSettingsService.GetDefaultContacts();
            Settings = data == null ? null : _serializer.DeSerializeSettings(data);
            if (Settings == null)
            {
                // The attributes offered by default are the parameters found on the model's
                // elements.
                Settings = defaultSettingsService.GetDefaultSettings(categoryParameterDataService.GetParameterData(ParameterMap.Mappings));
                SettingsLoadedAsDefault = true;
            }
            Settings.Map = ParameterMap;
            Settings.Clean();
            Settings.SaveSettings += _ => Save();
        }

        public void Save()
        {
            _dataRepository.SaveSettingsData(_serializer.Serialize(Contacts, Settings, ParameterMap));
            Settings.Clean();
            Contacts.Clean();
        }
    }
}
