/*
 * Holds a usage filter and sort, and both start as fresh instances, not null.
 */
using Autodesk.BIT.Common.DataModel.V1.Dto.Usage;

namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    public class UsageRequestBase
    {
        /// <summary>
        /// Supports var (filter, sort) = request deconstruction.
        /// </summary>
        public void Deconstruct(out UsageFilterDto filter, out UsageSortDto sort)
        {
            filter = Filter;
            sort = Sort;
        }

        public UsageFilterDto Filter { get; set; } = new UsageFilterDto();

        public UsageSortDto Sort { get; set; } = new UsageSortDto();
    }
}
