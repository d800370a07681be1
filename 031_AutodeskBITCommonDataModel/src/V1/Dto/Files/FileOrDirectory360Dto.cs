/*
 * Abstract base for the 360 file and directory shapes, holding identity, parent link, project,
 * audit and visibility fields. The protected parameterless constructor lets derived types start
 * empty and be filled by setters. The full constructor assigns each field as given, with no
 * validation. IsDirectory is the only field that tells files and directories apart.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto.Files;

public abstract class FileOrDirectory360Dto
{
    protected FileOrDirectory360Dto()
    {
    }

    protected FileOrDirectory360Dto(string id, bool isDirectory, string name, string displayName, string parentId,
        string projectId, DateTime lastUpdated, string lastUpdatedBy, bool isHidden)
    {
        Id = id;
        IsDirectory = isDirectory;
        Name = name;
        DisplayName = displayName;
        ParentId = parentId;
        ProjectId = projectId;
        LastUpdated = lastUpdated;
        LastUpdatedBy = lastUpdatedBy;
        IsHidden = isHidden;
    }

    public string Id { get; set; } = null!;
    public bool IsDirectory { get; set; }
    public string Name { get; set; } = null!;
    public string DisplayName { get; set; } = null!;
    public string ParentId { get; set; } = null!;
    public string ProjectId { get; set; } = null!;
    /// <summary>
    /// Stored as given; its DateTime kind is not converted.
    /// </summary>
    public DateTime LastUpdated { get; set; }
    public string LastUpdatedBy { get; set; } = null!;
    public bool IsHidden { get; set; }
}
