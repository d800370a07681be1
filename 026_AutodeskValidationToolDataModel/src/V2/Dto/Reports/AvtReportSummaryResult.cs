/*
 * A page of report summaries. Both constructors forward to PaginatedResult. An argument that fits
 * both overloads resolves to the more specific IReadOnlyList one.
 */
using System.Collections.Generic;
using RD.Data.Common;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    public class AvtReportSummaryResult : PaginatedResult<AvtReportSummaryDto>
    {
        public AvtReportSummaryResult(IEnumerable<AvtReportSummaryDto> items, PaginationData paginationData, bool isDone) : base(items, paginationData, isDone)
        {
        }

        public AvtReportSummaryResult(IReadOnlyList<AvtReportSummaryDto> items, PaginationData paginationData, bool isDone) : base(items, paginationData, isDone)
        {
        }
    }
}
