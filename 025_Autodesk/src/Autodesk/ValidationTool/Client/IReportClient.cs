using System.CodeDom.Compiler;
using Autodesk.ValidationTool.DataModel.V1;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using Autodesk.ValidationTool.DataModel.V1.Requests;
using RD.Data.Common;

namespace Autodesk.ValidationTool.Client
{

    [GeneratedCode("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IReportClient : IClient
    {
        /// <summary>List the report history for the current user</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AvtV1ReportSummaryDto>> ListReportHistoryAsync(string model = null, string paginationToken = null, int? limit = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>List the item reports for the current user</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AvtV1ItemReportSummaryDto>> ListItemReportHistoryAsync(string model = null, string paginationToken = null, int? limit = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Export a maximum of 400 runs as report</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AvtV1ExportResultDto> ExportReportAsync(AvtV1ExportReportRequest body = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Check the status of the generated report</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AvtV1ExportResultDto> GetExportDownloadStatusAsync(string id, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Delete report from S3</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteReportAsync(string reportId, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Download full report</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ReportDownloadDto> GetFullReportAsync(string reportId, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Get report of empty repository to display legacy runs
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AvtV1ReportDto> GetEmptyReportDtoAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    }

}
