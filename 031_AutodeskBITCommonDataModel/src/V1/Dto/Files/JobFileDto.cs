/*
 * A file entry enriched with the hub, project and parent context a job needs, so one object
 * carries both the file and where it lives. The full constructor hands the file fields unchanged
 * to File360Dto, which fixes IsDirectory to false, and then sets the added context fields. The
 * parameterless constructor leaves those at their initializers.
 */
using Autodesk.BIT.Common.DataModel.V1.Model;

namespace Autodesk.BIT.Common.DataModel.V1.Dto.Files;

public class JobFileDto : File360Dto
{
    public JobFileDto()
    {
    }

    /// <summary>
    /// Argument order differs from File360Dto: the hub, project and parent context sits between
    /// pathInProject and derivativesId, and compositeParentFile comes last, so positional calls
    /// must follow this list.
    /// </summary>
    public JobFileDto(string id, string name, string displayName, string parentId, string projectId,
        DateTime lastUpdated, string lastUpdatedBy, bool isHidden, string directoryId, FileTypeDto fileType,
        string thumbnail, int versionNumber, string objectId, bool isComposite, long size, bool isLocked,
        string pathInProject, string hubId, string hubName, string region, HubType hubType, string projectName,
        ProjectType projectType, string parentName, string derivativesId, bool isProcessed, string compositeParentFile)
        : base(id, name, displayName, parentId, projectId, lastUpdated, lastUpdatedBy, isHidden, directoryId, fileType,
            thumbnail, versionNumber, objectId, isComposite, size, isLocked, pathInProject, derivativesId, isProcessed)
    {
        HubId = hubId;
        HubName = hubName;
        Region = region;
        HubType = hubType;
        ProjectName = projectName;
        ProjectType = projectType;
        ParentName = parentName;
        CompositeParentFile = compositeParentFile;
    }

    public string HubId { get; set; } = null!;
    public string HubName { get; set; } = null!;
    public string Region { get; set; } = null!;
    public HubType HubType { get; set; }
    public string ProjectName { get; set; } = null!;
    public ProjectType ProjectType { get; set; }
    public string ParentName { get; set; } = null!;
    public string CompositeParentFile { get; set; } = null!;
}
