/*
 * File entry holding only the base id, project and hub fields; unlike DirectoryDto, it does not
 * check the id.
 */
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Dto.Files;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class FileDto : FileOrDirectoryDto
{
    [Obsolete("DynamoDB only")]
    public FileDto()
    {
    }

    public FileDto(string id, string projectId, string hubId) : base(id, projectId, hubId)
    {
    }
}
