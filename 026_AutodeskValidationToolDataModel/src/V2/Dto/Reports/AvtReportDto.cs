/*
 * A full report: every summary field of AvtReportSummaryDto, plus per-file results and the check
 * set that was used. The constructor forwards all of its arguments to the base and sets nothing
 * itself. FileResults and CheckSet are filled in afterwards through their setters.
 */
using System;
using System.Collections.Generic;
using Autodesk.BIT.Common.DataModel.V1.Dto.Files;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class AvtReportDto : AvtReportSummaryDto
    {
        /// <summary>
        /// models goes last in the base call because it binds to the base constructor's optional
        /// files parameter.
        /// </summary>
        public AvtReportDto(string reportId, int totalFiles, int successFiles, int failedFiles, int pendingFiles, IList<FileDto> models, DateTime startTime, DateTime endTime, string jobName, string jobId, string jobRunId, JobRunStatusType status, string userId, string email, string customerId, string reportKey, bool isCombined, DateTime runDate, string checkSetId, string dateDisplay, AvtReportDtoBase summaryInfo) : base(reportId, totalFiles, successFiles, failedFiles, pendingFiles, startTime, endTime, jobName, jobId, jobRunId, status, userId, email, customerId, reportKey, isCombined, runDate, checkSetId, dateDisplay, summaryInfo, models)
        {
        }

        /// <summary>
        /// Starts as an empty list rather than null, so callers can iterate it before any results
        /// are added.
        /// </summary>
        public List<AvtReportFileDto> FileResults { get; set; } = new List<AvtReportFileDto>();
        public V1.Dto.CheckSetDto CheckSet { get; set; }


    }
}
