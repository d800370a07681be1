/*
 * Names the directory and the event type for a new webhook.
 */
using Autodesk.BIT.Common.DataModel.V1.Dto.Files;
using Autodesk.BIT.Common.DataModel.V1.Model;

namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    public class CreateWebhookRequest
    {
        public DirectoryDto Directory { get; set; }

        public WebhookEvent WebhookEventType { get; set; }
    }
}
