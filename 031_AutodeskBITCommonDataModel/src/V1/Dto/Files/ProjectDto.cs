/*
 * Project record that holds both a HubId string and a nested Hub object; nothing here keeps the
 * two in agreement.
 */
using Autodesk.BIT.Common.DataModel.V1.Model;

namespace Autodesk.BIT.Common.DataModel.V1.Dto.Files;

public class ProjectDto
{
    public string HubId { get; set; }
    public HubDto Hub { get; set; }
    public string Id { get; set; }
    public string Name { get; set; }
    public string RootDirectoryId { get; set; }
    public string ImageUrl { get; set; }
    public ProjectType ProjectType { get; set; }
}
