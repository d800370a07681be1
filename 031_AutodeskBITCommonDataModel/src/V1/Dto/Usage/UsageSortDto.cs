/*
 * Picks the usage sort key and direction; ascending unless Ascending is set to false.
 */
using Autodesk.BIT.Common.DataModel.V1.Model.Usage;

namespace Autodesk.BIT.Common.DataModel.V1.Dto.Usage;

public class UsageSortDto
{
    public UsageSortType SortType { get; set; }
    public bool Ascending { get; set; } = true;
}
