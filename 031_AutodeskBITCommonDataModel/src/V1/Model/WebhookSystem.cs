/*
 * These literals repeat the Category strings on WebhookEvent, so both must be changed together.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    public static class WebhookSystem
    {
        public const string DataManagement = "dm";

        public const string ModelDerivative = "derivative";

        public const string CloudWorksharing = "jalranix.c4r";

        public const string DevPortal = "jalranix.dev.portal";

        public const string GDPR = "gdpr";
    }
}
