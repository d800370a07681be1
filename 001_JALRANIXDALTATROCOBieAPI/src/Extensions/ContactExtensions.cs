using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.Extensions
{
    public static class ContactExtensions
    {
        /// <summary>
        /// The mapped style uses the contact's external identifier; the others use its ID.
        /// </summary>
        public static string GetContactExportId(this Contact contact, IDStyle idStyle)
        {
            return idStyle == IDStyle.Mapped ? contact.ExternalId.Value : contact.ID.ToString();
        }
    }
}
