/*
 * Declares async access to report data: summaries for a model id, one report by id, and loading or
 * saving a ReportRun at a file path.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IAvtReportService
    {
        /// <summary>
        /// The summaries come back as item report DTOs from the validation tool data model.
        /// </summary>
        Task<ICollection<AvtV1ItemReportSummaryDto>> GetReportSummariesAsync(string modelId);

        Task<ReportRun> GetReportAsync(string id);

        Task<ReportRun> GetReportFromFile(string filePath);

        Task SaveReport(ReportRun report, string filePath);
    }
}
