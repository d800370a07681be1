/*
 * Report summary extended with fields specific to the validation tool. The common job and file
 * counts go to ReportSummaryDto. The report key, combined flag, run date, check set id, display
 * date and summary counters are stored here. DateDisplay is kept as passed in and is not derived
 * from RunDate.
 */
using System;
using System.Collections.Generic;
using Autodesk.BIT.Common.DataModel.V1.Dto.Files;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
using Autodesk.BIT.Common.DataModel.V2.Reports;
using RD.Data.Common;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class AvtReportSummaryDto : ReportSummaryDto
    {
        /// <summary>
        /// files defaults to null and is forwarded to the base unchanged.
        /// </summary>
        public AvtReportSummaryDto(string reportId, int totalFiles, int successFiles, int failedFiles, int pendingFiles, DateTime startTime, DateTime endTime, string jobName, string jobId, string jobRunId, JobRunStatusType status, string userId, string email, string customerId, string reportKey, bool isCombined, DateTime runDate, string checkSetId, string dateDisplay, AvtReportDtoBase summaryInfo, IList<FileDto> files = null) : base(reportId, totalFiles, successFiles, failedFiles, pendingFiles, startTime, endTime, jobName, jobId, jobRunId, status, userId, email, customerId, files)
        {
            ReportKey = reportKey;
            IsCombined = isCombined;
            RunDate = runDate;
            CheckSetId = checkSetId;
            DateDisplay = dateDisplay;
            // A null summaryInfo is replaced by an empty AvtReportDtoBase with all counts at zero,
            // so SummaryInfo is not null after construction; the public setter can still assign
            // null later.
            SummaryInfo = summaryInfo ?? new AvtReportDtoBase();
        }

        public string ReportKey { get; set; }
        public bool IsCombined { get; set; }
        public DateTime RunDate { get; set; }
        public string CheckSetId { get; set; }
        public string DateDisplay { get; set; }
        public AvtReportDtoBase SummaryInfo { get; set; }
    }
}
