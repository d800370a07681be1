/*
 * File variant of the shared 360 entry shape, adding version, type, storage, lock and processing
 * details. The full constructor passes false as IsDirectory to the base, so entries built through
 * it are always files. The parameterless constructor leaves each property at its initializer, for
 * filling through setters.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto.Files;

public class File360Dto : FileOrDirectory360Dto
{
    public File360Dto()
    {
    }

    public File360Dto(string id, string name, string displayName, string parentId, string projectId, DateTime lastUpdated,
        string lastUpdatedBy, bool isHidden, string directoryId, FileTypeDto fileType, string thumbnail,
        int versionNumber, string objectId, bool isComposite, long size, bool isLocked, string pathInProject, string derivativesId,
        bool isProcessed)
        : base(id, false, name, displayName, parentId, projectId, lastUpdated, lastUpdatedBy, isHidden)
    {
        DirectoryId = directoryId;
        FileType = fileType;
        Thumbnail = thumbnail;
        VersionNumber = versionNumber;
        ObjectId = objectId;
        IsComposite = isComposite;
        Size = size;
        IsLocked = isLocked;
        PathInProject = pathInProject;
        DerivativesId = derivativesId;
        IsProcessed = isProcessed;
    }

    /// <summary>
    /// null! only silences nullable warnings; after the parameterless constructor these reference
    /// properties really are null until set.
    /// </summary>
    public string DirectoryId { get; set; } = null!;
    public FileTypeDto FileType { get; set; } = null!;
    public string Thumbnail { get; set; } = null!;
    public int VersionNumber { get; set; }
    public string ObjectId { get; set; } = null!;
    public bool IsComposite { get; set; }
    public long Size { get; set; }
    public bool IsLocked { get; set; }
    public string PathInProject { get; set; } = null!;
    public string DerivativesId { get; set; } = null!;
    /// <summary>
    /// Defaults to true when built without the full constructor, so input that omits it reads as
    /// processed. The full constructor overwrites it with its argument.
    /// </summary>
    public bool IsProcessed { get; set; } = true;
    
}
