using System.CodeDom.Compiler;
using Autodesk.ValidationTool.DataModel.V2;
using Autodesk.ValidationTool.DataModel.V2.Dto.Reports;
using RD.Data.Common;

namespace Autodesk.ValidationTool.Client.V2
{

    [GeneratedCode("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IReportVV2Client : IClient
    {
        /// <summary>List the report history for the current user</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AvtReportSummaryResult> ListReportHistoryAsync(string model = null, string paginationToken = null, int? limit = null, bool? fullReport = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>List the item reports for the current user</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AvtItemReportSummaryResult> ListItemReportHistoryAsync(string model = null, string paginationToken = null, int? limit = null, bool? fullReport = null, System.Threading.CancellationToken cancellationToken = default);
    }

}
