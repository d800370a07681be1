/*
 * Adds a page size and a paging token to the usage filter and sort.
 */
using Autodesk.BIT.Common.DataModel.V1.Dto.Usage;

namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    public class UsageRequest : UsageRequestBase
    {
        public int? Limit { get; set; }

        public string PaginationToken { get; set; }

        /// <summary>
        /// Lets callers write var (filter, sort, limit, token) = request, with the two base values
        /// first.
        /// </summary>
        public void Deconstruct(out UsageFilterDto filter, out UsageSortDto sort, out int? limit, out string paginationToken)
        {
            filter = Filter;
            sort = Sort;
            limit = Limit;
            paginationToken = PaginationToken;
        }
    }
}
