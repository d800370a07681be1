namespace Autodesk.BIT.Common.DataModel.V1.Dto.Usage;

/// <summary>
/// Answer to a started usage CSV export; the id asks for the download afterwards.
/// </summary>
public class StartCsvDownloadResult
{
    public string Id { get; set; }
}
