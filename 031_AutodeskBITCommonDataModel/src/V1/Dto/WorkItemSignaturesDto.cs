/*
 * Signed base URLs for an activity, in a get-only list that callers add to.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto;

public class WorkItemSignaturesDto
{
    public string ActivityId { get; set; } = string.Empty;
    public List<SignedUrlDto> BaseUrls { get; } = new();
}
