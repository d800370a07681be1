/*
 * Holds a received webhook call: its version, resource URN, hook and payload.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Forge
{
    public class WebhookBody
    {
        public string version { get; set; }
        public string resourceUrn { get; set; }
        public Hook hook { get; set; }
        public WebhookPayload payload { get; set; }
    }
}
