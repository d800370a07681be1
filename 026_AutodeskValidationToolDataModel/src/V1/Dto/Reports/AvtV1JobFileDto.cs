/*
 * Job file record used in reports, extending JobFileDto with a StorageLocation value kept for
 * reading older reports. Setting StorageLocation also fills ObjectId when ObjectId is blank, so
 * old data that only carried a storage location still yields an object id.
 */
using System;
using Autodesk.BIT.Common.DataModel.V1.Dto.Files;
using Autodesk.BIT.Common.DataModel.V1.Model;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

public class AvtV1JobFileDto : JobFileDto
{
    public AvtV1JobFileDto()
    {
    }

    /// <summary>
    /// The base constructor takes the values in a different order from this signature, so a change
    /// to either one must keep the argument mapping matched by name; storageLocation goes only to
    /// the backing field and, unlike the setter, does not copy into ObjectId.
    /// </summary>
    public AvtV1JobFileDto(string id, string name, string displayName, string hubId, string hubName, string region,
        HubType hubType, string projectId, string projectName, ProjectType projectType, string directoryId,
        string parentName, FileTypeDto fileType, string thumbnail, DateTime lastUpdated, string lastUpdatedBy,
        int versionNumber, string objectId, bool isComposite, long size, bool isHidden, bool isLocked,
        string pathInProject, string storageLocation, string derivativesId, bool isProcessed,
        string? compositeParentFile)
        : base(id, name, displayName, directoryId, projectId, lastUpdated, lastUpdatedBy, isHidden, directoryId,
            fileType, thumbnail, versionNumber, objectId, isComposite, size, isLocked, pathInProject, hubId, hubName,
            region, hubType, projectName, projectType, parentName, derivativesId, isProcessed, compositeParentFile)
    {
        _storageLocation = storageLocation;
    }

    private string _storageLocation;

    [Obsolete("Use ObjectId, but needed for serialization from older reports")]
    public string StorageLocation
    {
        get => _storageLocation;
        // A non-blank ObjectId is never replaced here, so it wins whichever order a deserializer
        // sets the two; e.g. ObjectId "a" then StorageLocation "b" leaves ObjectId "a", and the
        // reverse order also ends with "a".
        set
        {
            _storageLocation = value;
            if (string.IsNullOrWhiteSpace(ObjectId))
            {
                ObjectId = value;
            }
        }
    }
}
