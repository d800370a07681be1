/*
 * Decides which contact columns must be filled, for ContactValidator to mark empty fields invalid.
 * Six column types are always required, the external identifier depends on the settings' ID style,
 * and every other column is optional.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.Services.Implementation
{
    /// <summary>
    /// The contact columns COBie requires; the external identifier too when the settings export
    /// mapped IDs.
    /// </summary>
    public class FieldRequirementService : IFieldRequirementService
    {
        private readonly SettingManager _settings;

        public FieldRequirementService(SettingManager settings)
        {
            _settings = settings;
        }

        public bool IsFieldRequired(ContactField field)
        {
            switch (field.DataType)
            {
                case ColumnTypes.Email:
                case ColumnTypes.CreatedBy:
                case ColumnTypes.CreatedOn:
                case ColumnTypes.Category:
                case ColumnTypes.Company:
                case ColumnTypes.Phone:
                    return true;
                case ColumnTypes.ExternalId:
                    // With null settings, _settings?.IDType is null, which never equals Mapped, so
                    // the external identifier is then optional.
                    return _settings?.IDType == IDStyle.Mapped;
                default:
                    return false;
            }
        }
    }
}
