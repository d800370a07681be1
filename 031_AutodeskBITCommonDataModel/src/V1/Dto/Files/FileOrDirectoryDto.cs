namespace Autodesk.BIT.Common.DataModel.V1.Dto.Files;

/// <summary>
/// Shared base for the file and directory references sent with a job: the item and where it lives.
/// </summary>
public abstract class FileOrDirectoryDto
{
    protected FileOrDirectoryDto()
    {
    }

    protected FileOrDirectoryDto(string id, string projectId, string hubId)
    {
        Id = id;
        ProjectId = projectId;
        HubId = hubId;
    }

    public string Id { get; set; }
    public string ProjectId { get; set; }
    public string HubId { get; set; }
}
