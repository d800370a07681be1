/*
 * Describes a file's type; DisplayText is expected, while description and extension may be null.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto.Files;

public class FileTypeDto
{
    public string DisplayText { get; set; } = null!;
    public string? FileDescription { get; set; }
    public string? FileExtension { get; set; }
}
