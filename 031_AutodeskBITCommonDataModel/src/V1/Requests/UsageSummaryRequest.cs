/*
 * A usage request that also carries a flag to include runs.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    public class UsageSummaryRequest : UsageRequest
    {
        public bool IncludeRuns { get; set; }
    }
}
