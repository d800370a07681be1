/*
 * Holds a webhook update, and ClearFilter signals removal where a null Filter cannot.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    public class UpdateWebhookRequest
    {
        public string Filter { get; set; }

        public bool ClearFilter { get; set; }

        public bool? IsActive { get; set; }

        public bool? AutoReactivateHook { get; set; }
    }
}
