/*
 * Adds nothing to UsageRequest and only gives it a distinct type.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    public class DetailedUsageRequest : UsageRequest
    {
        public DetailedUsageRequest()
        {
        }
    }
}
