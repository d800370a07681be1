namespace Autodesk.BIT.Common.DataModel.V1.Dto.Usage;

/// <summary>
/// A prepared download; the URL stays empty until the file is ready.
/// </summary>
public class DownloadDto
{
    public string Id { get; set; }
    public string DownloadUrl { get; set; }
}
