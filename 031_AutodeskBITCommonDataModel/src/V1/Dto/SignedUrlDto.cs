/*
 * Pairs a URL with its signature, both empty strings rather than null by default.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto;

public class SignedUrlDto
{
    public string Url { get; set; } = string.Empty;

    public string Signature { get; set; } = string.Empty;
}
