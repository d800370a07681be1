/*
 * Directory entry that adds a Recursive flag to the base id, project and hub fields.
 */
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Dto.Files;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class DirectoryDto : FileOrDirectoryDto
{
    /// <summary>
    /// Builds an empty instance for DynamoDB and bypasses the id check below.
    /// </summary>
    [Obsolete("DynamoDB only")]
    public DirectoryDto()
    {
    }

    public DirectoryDto(string id, string projectId, string hubId, bool recursive) : base(id, projectId, hubId)
    {
        // Unlike FileDto, this rejects a null or empty id, after the base constructor has already
        // received it.
        if (string.IsNullOrEmpty(id))
            throw new ArgumentException("'id' cannot be null or empty.", nameof(id));
        Recursive = recursive;
    }

    public bool Recursive { get; set; }
}
