/*
 * Contract for fetching a full report by id and token that yields an AvtReportFile, not a download
 * DTO.
 */
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.ValidationTool.Client.Reports
{
    public interface IReportDownloadService
    {
        Task<AvtReportFile> DownloadFullReport(string reportId, string token, CancellationToken cancellation = default);
    }
}
