/*
 * Plain hub record with id, name, region and HubType, all set after construction and with no
 * defaults.
 */
using Autodesk.BIT.Common.DataModel.V1.Model;

namespace Autodesk.BIT.Common.DataModel.V1.Dto.Files;

public class HubDto
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Region { get; set; }
    public HubType HubType { get; set; }
}
