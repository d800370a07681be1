/*
 * Usage filter: the customer, user and job id sets start empty, and both time bounds stay null
 * until set.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto.Usage;

public class UsageFilterDto
{
    public HashSet<string> CustomerIds { get; set; } = new();
    public HashSet<string> UserIds { get; set; } = new();
    public HashSet<string> JobIds { get; set; } = new();
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}
