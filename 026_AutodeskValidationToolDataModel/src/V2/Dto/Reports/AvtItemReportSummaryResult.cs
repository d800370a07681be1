/*
 * A page of item report summaries. Both constructors pass their arguments straight to
 * PaginatedResult. When the argument fits both overloads, C# picks the more specific IReadOnlyList
 * one.
 */
using System.Collections.Generic;
using Autodesk.ValidationTool.DataModel.V2.Dto.Reports;
using RD.Data.Common;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    public class AvtItemReportSummaryResult : PaginatedResult<AvtItemReportSummaryDto>
    {
        public AvtItemReportSummaryResult(IEnumerable<AvtItemReportSummaryDto> items, PaginationData paginationData, bool isDone) : base(items, paginationData, isDone)
        {
        }

        public AvtItemReportSummaryResult(IReadOnlyList<AvtItemReportSummaryDto> items, PaginationData paginationData, bool isDone) : base(items, paginationData, isDone)
        {
        }
    }
}
