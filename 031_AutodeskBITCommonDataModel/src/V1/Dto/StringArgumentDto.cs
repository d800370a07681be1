/*
 * Argument carrying one string value, empty rather than null by default.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto;

public class StringArgumentDto : ArgumentDto
{
    public string Value { get; set; } = string.Empty;
}
