/*
 * Declares report fetching that, unlike the generated IReportClient.GetFullReportAsync, takes an
 * explicit token on each call.
 */
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.ValidationTool.Client.Reports
{
    public interface IReportClientWrapper
    {
        Task<ReportDownloadDto> GetFullReportAsync(string reportId, string token, CancellationToken cancellation = default);
    }
}
