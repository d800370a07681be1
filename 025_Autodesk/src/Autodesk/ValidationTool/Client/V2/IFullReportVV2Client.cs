using System.CodeDom.Compiler;
using Autodesk.BIT.Common.DataModel.V2.Reports;
using Autodesk.BIT.Common.DataModel.V2.Responses;
using Autodesk.ValidationTool.DataModel.V2.Dto.Reports;
using Autodesk.ValidationTool.DataModel.V2.Requests;
using RD.Data.Common;

namespace Autodesk.ValidationTool.Client.V2
{
    
    [GeneratedCode("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IFullReportVV2Client : IClient
    {
        /// <summary>Start a report download</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ExportResultDto> StartReportDownloadAsync(AvtExportReportRequest body = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Export runs as report</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BIT.Common.DataModel.V2.Reports.ExportResultDto> ExportReportAsync(AvtExportReportRequest body = null, System.Threading.CancellationToken cancellationToken = default);
        
        /// <summary>Check the status of the generated report</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BIT.Common.DataModel.V2.Reports.ExportResultDto> GetExportDownloadStatusAsync(string id, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Delete a report</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteReportAsync(string reportId, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Delete report history</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<BatchDeleteResponse> DeleteReportsAsync(System.Collections.Generic.IEnumerable<string> body = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Get report of empty repository to display legacy runs
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AvtReportDto> GetEmptyReportDtoAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    }

}
