/*
 * Turns deserialized report DTOs into the linked Report object graph. ToReport builds the Report
 * first, then its file results; each file builds its headings, each heading builds its top-level
 * sections, sections recurse into subsections and checks, and each check copies its list items. A
 * parent is always constructed before its children so it can be passed down as their owner, and
 * the converted children are then appended to the parent's own collections. An optional Project
 * supplies fallback hub and project values for job files whose DTO fields are null.
 */
using System;
using System.Collections.Generic;
using Autodesk.BIT.Common.DataModel.V1.Dto.Files;
using Autodesk.BIT.Common.DataModel.V1.Model;
using Autodesk.BIT.Common.DataModel.V1.Model.Files;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
using Autodesk.ValidationTool.DataModel.V1.Dto;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using Autodesk.ValidationTool.DataModel.V1.Model;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using RD.Utility;
using AvtV1JobFileDto = Autodesk.ValidationTool.DataModel.V1.Dto.Reports.AvtV1JobFileDto;

namespace Autodesk.ValidationTool.DataModel.V1.Extensions
{
    public static class ModelExtensions
    {
        /// <summary>
        /// Throws on a null DTO; otherwise passes the ten fields positionally, so their order here
        /// must follow the CheckSet constructor's parameter order.
        /// </summary>
        public static CheckSet ToCheckSet(this CheckSetDto checkSet)
        {
            if (checkSet is null)
            {
                throw new ArgumentNullException(nameof(checkSet));
            }

            return new CheckSet(checkSet.Id, checkSet.Name, checkSet.Author, checkSet.Description, checkSet.Source,
                checkSet.Url, checkSet.S3Key, checkSet.ImagePath, checkSet.LastUpdate, checkSet.AllowRequired);
        }

        /// <summary>
        /// Only FileExtension is read from the DTO to build the FileType.
        /// </summary>
        public static FileType ToFileType(this FileTypeDto fileTypeDto)
        {
            if (fileTypeDto is null)
            {
                throw new ArgumentNullException(nameof(fileTypeDto));
            }

            return new FileType(fileTypeDto.FileExtension);
        }

        /// <summary>
        /// project may be null; it is only consulted for hub, region and project-name values
        /// missing from the DTO.
        /// </summary>
        public static JobFile ToJobFile(this AvtV1JobFileDto jobFile, Project project)
        {
            if (jobFile is null)
            {
                throw new ArgumentNullException(nameof(jobFile));
            }

            // ID, name, project ID, directory ID, file type and object ID go through ThrowIfNull
            // with a message naming the field. Other hub and project values fall back from DTO to
            // project to a default: with Region null and no project the region becomes "US", and
            // with HubId null and a project whose HubId is "h1" the hub ID becomes "h1".
            return new JobFile(
                jobFile.Id.ThrowIfNull("The file ID is null"),
                jobFile.Name.ThrowIfNull("The file name is null"),
                jobFile.DisplayName,
                jobFile.HubId ?? project?.HubId ?? string.Empty,
                jobFile.HubName ?? project?.HubName ?? string.Empty,
                jobFile.Region ?? project?.HubRegion ?? "US",
                jobFile.HubType,
                jobFile.ProjectId.ThrowIfNull("The project ID is null"),
                jobFile.ProjectName ?? project?.Name ?? string.Empty,
                jobFile.ProjectType,
                jobFile.DirectoryId.ThrowIfNull("The directory ID is null"),
                jobFile.ParentName,
                jobFile.FileType.ThrowIfNull("The file type is null").ToFileType(),
                jobFile.Thumbnail,
                jobFile.LastUpdated,
                jobFile.LastUpdatedBy,
                jobFile.VersionNumber,
                jobFile.ObjectId.ThrowIfNull("The object ID is null"),
                jobFile.IsComposite,
                jobFile.Size,
                jobFile.IsHidden,
                jobFile.IsLocked,
                jobFile.PathInProject,
                jobFile.DerivativesId,
                jobFile.IsProcessed,
                jobFile.CompositeParentFile);
        }

        /// <summary>
        /// Without a project, job files get empty strings and "US" for any hub or project fields
        /// their DTOs leave null.
        /// </summary>
        public static Report ToReport(this AvtV1ReportDto reportDto, Project project = null)
        {
            if (reportDto is null)
            {
                throw new ArgumentNullException(nameof(reportDto));
            }

            // The check set goes through ToCheckSet, which throws ArgumentNullException when the
            // DTO carries none.
            var report = new Report(
                reportDto.ReportId.ThrowIfNull("The report ID is null"),
                reportDto.ReportKey,
                reportDto.JobName.ThrowIfNull("The job name is null"),
                reportDto.CheckSet.ToCheckSet(),
                reportDto.RunDate,
                reportDto.StartTime,
                reportDto.EndTime,
                reportDto.Models.ConvertAll(m => m.ToJobFile(project)),
                reportDto.IsCombined);

            // The report must already exist here because every ReportFile is created with it as
            // its parent; ConvertAll keeps the DTO order.
            List<ReportFile> files =
                reportDto.FileResults.ConvertAll(r => r.ToReportFile(report, project));

            // File results are appended to the report's own list rather than passed to its
            // constructor.
            report.FileResults.AddRange(files);
            return report;
        }

        /// <summary>
        /// CheckResult may be null; the check is then built as not run, with totals and values
        /// hidden, list mode Name and no list items.
        /// </summary>
        public static ReportCheck ToReportCheck(this AvtV1ReportCheckDto reportCheckDto,
            ReportSection reportSection)
        {
            var reportCheckResultDto = reportCheckDto.CheckResult;
            // Casting null to List<ReportElementData> selects the constructor overload with that
            // parameter type; the remaining DTO fields are then set through the object
            // initializer.
            var reportCheck = new ReportCheck(
                reportSection,
                reportCheckDto.Id,
                reportCheckDto.Description,
                reportCheckResultDto?.ErrorMessage,
                reportCheckResultDto?.CheckWasRun ?? false,
                reportCheckResultDto?.ResultCustomValue,
                reportCheckResultDto?.ShowTotalCount ?? false,
                reportCheckResultDto?.ShowValues ?? false,
                reportCheckResultDto?.NonCountedItemsListMode ?? ReportListMode.Name,
                (List<ReportElementData>)null
            )
            {
                CheckType = reportCheckDto.CheckType,
                FailureMessage = reportCheckDto.FailureMessage,
                IsRequired = reportCheckDto.IsRequired,
                Name = reportCheckDto.Name,
                ResultCondition = reportCheckDto.ResultCondition
            };

            // If CheckResult is null the ?. chain yields null and an empty list is used instead,
            // so the AddRange below always gets a list.
            var listItems =
                reportCheckResultDto?.ListItems.ConvertAll(i => i.ToReportElementData()) ??
                new List<ReportElementData>();

            reportCheck.CheckResult.ListItems.AddRange(listItems);

            return reportCheck;
        }

        /// <summary>
        /// A field-by-field copy with no further conversion; a null DTO throws.
        /// </summary>
        public static ReportElementData ToReportElementData(this AvtV1ReportElementDataDto reportElementDataDto)
        {
            if (reportElementDataDto is null)
            {
                throw new ArgumentNullException(nameof(reportElementDataDto));
            }

            return new ReportElementData
            {
                AllowShow = reportElementDataDto.AllowShow,
                Name = reportElementDataDto.Name,
                Id = reportElementDataDto.Id,
                FamilyName = reportElementDataDto.FamilyName,
                TypeName = reportElementDataDto.TypeName,
                CategoryName = reportElementDataDto.CategoryName,
                ItemsCount = reportElementDataDto.ItemsCount,
                Value = reportElementDataDto.Value
            };
        }

        /// <summary>
        /// Model is optional: a file result with no model gets a null job file instead of an
        /// exception.
        /// </summary>
        public static ReportFile ToReportFile(this AvtV1ReportFileDto reportFileDto, Report report,
            Project project)
        {
            if (reportFileDto is null)
            {
                throw new ArgumentNullException(nameof(reportFileDto));
            }

            // The ReportFile is built before its headings because each heading takes it as its
            // owner.
            var reportFile =
                new ReportFile(report, reportFileDto.Model?.ToJobFile(project), reportFileDto.Description,
                    reportFileDto.HeaderValue, reportFileDto.Id);

            List<ReportHeading> headings =
                reportFileDto.Headings.ConvertAll(h => h.ToReportHeading(reportFile));

            reportFile.Headings.AddRange(headings);

            return reportFile;
        }

        public static ReportHeading ToReportHeading(this ReportHeadingDto reportHeadingDto, ReportFile reportFile)
        {
            // Heading is built first so its sections can point back to it.
            var reportHeading = new ReportHeading(reportFile, reportHeadingDto.HeaderValue,
                reportHeadingDto.Description, reportHeadingDto.ReportFileId);

            // Passing the heading with a null parent section makes each of these a top-level
            // section of this heading.
            List<ReportSection> sections =
                reportHeadingDto.Sections.ConvertAll(s => s.ToReportSection(reportHeading, null));

            reportHeading.Sections.AddRange(sections);

            return reportHeading;
        }

        /// <summary>
        /// Expects a heading for top-level sections or a parent section for nested ones; if both
        /// are given the heading wins, and if neither is given it throws.
        /// </summary>
        public static ReportSection ToReportSection(this AvtV1ReportSectionDto reportSectionDto,
            ReportHeading reportHeading,
            ReportSection reportParentSection)
        {
            ReportSection reportSection;
            if (reportHeading is not null)
            {
                reportSection = new ReportSection(reportHeading, reportSectionDto.Name, reportSectionDto.Title,
                    reportSectionDto.Description, reportSectionDto.Id);
            }
            else if (reportParentSection is not null)
            {
                reportSection = new ReportSection(reportParentSection, reportSectionDto.Name, reportSectionDto.Title,
                    reportSectionDto.Description, reportSectionDto.Id);
            }
            else
            {
                throw new InvalidOperationException("Either the report heading or section must be set");
            }

            // Each subsection recurses with no heading and this section as parent, so the nesting
            // depth follows the DTO exactly.
            List<ReportSection> reportSections =
                reportSectionDto.SubSections.ConvertAll(subSectionDto =>
                    subSectionDto.ToReportSection(null, reportSection));

            reportSection.SubSections.AddRange(reportSections);

            // Checks are attached after subsections and take this section as their owner.
            List<ReportCheck> reportChecks =
                reportSectionDto.Checks.ConvertAll(checkDto => checkDto.ToReportCheck(reportSection));

            reportSection.Checks.AddRange(reportChecks);
            return reportSection;
        }
    }
}
