namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

/// <summary>
/// One element listed in a check result; the Has* flags tell which names are filled.
/// </summary>
public record AvtV1ReportElementDataDto
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? FamilyName { get; set; }
    public string? TypeName { get; set; }
    public string? CategoryName { get; set; }
    public int ItemsCount { get; set; }
    public string? Value { get; set; }
    public bool AllowShow { get; set; }
    public bool HasCategory { get; set; }
    public bool HasFamily { get; set; }
    public bool HasType { get; set; }
    public bool HasName { get; set; }
}
