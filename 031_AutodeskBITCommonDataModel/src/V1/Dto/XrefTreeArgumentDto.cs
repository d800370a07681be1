/*
 * Argument describing a reference tree: each node carries its own URL, headers, verb and multipart
 * data, and References nests child nodes of the same type to any depth.
 */
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Dto;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class XrefTreeArgumentDto : ArgumentDto
{
    public bool Optional { get; set; }
    public string? LocalName { get; set; }
    public string? PathInZip { get; set; }
    public List<XrefTreeArgumentDto>? References { get; set; }
    public string? Url { get; set; }
    public Dictionary<string, string>? Headers { get; set; }
    public HttpVerb Verb { get; set; }
    public Dictionary<string, object>? Multiparts { get; set; }
}
