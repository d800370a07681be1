/*
 * SettingsService falls back to these when the stored XML lacks contacts, parameter map or
 * settings.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.API.Services
{
    public interface IDefaultSettingsService
    {
        ContactDialogVM GetDefaultContacts();
        SettingManager GetDefaultSettings(IEnumerable<CategoryParameterData> attributeTemplate);
        ParameterMap GetDefaultParameterMap();
    }
}
