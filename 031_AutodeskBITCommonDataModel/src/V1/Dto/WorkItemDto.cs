/*
 * Work item request naming an activity, with optional signatures and a processing-time limit in
 * seconds.
 */
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Dto;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class WorkItemDto
{
    public string? Id { get; set; }
    public string ActivityId { get; set; } = string.Empty;
    public WorkItemSignaturesDto? Signatures { get; set; }
    /// <summary>
    /// Get-only but mutable: callers add entries rather than replace the dictionary.
    /// </summary>
    public Dictionary<string, ArgumentDto> Arguments { get; } = new();
    public int? LimitProcessingTimeSec { get; set; }
}
