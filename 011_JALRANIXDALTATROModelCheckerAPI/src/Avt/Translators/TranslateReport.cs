/*
 * Converts validation reports in both directions between the internal ReportRun tree and the API
 * DTO tree. Inbound, GetReportFromApi walks file, heading, section (recursing into subsections),
 * check, result and element data, passing each new node its owner or check set so that children
 * are built against it. Outbound, GetApiReportFromReport sums the per-file counts into report
 * totals and maps each level with Select. Enum values cross between the two models by name through
 * ToString and Enum.Parse, so a name found on one side only makes Enum.Parse throw. Outbound ids,
 * keys, texts and times that the internal model lacks are filled with empty GUIDs, empty strings,
 * null, empty lists or DateTime.MinValue.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using Autodesk.ValidationTool.DataModel.V1.Dto;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using ReportCheckType = Autodesk.ValidationTool.DataModel.V1.Model.Reports.ReportCheckType;

namespace JALRANIX.DALTATRO.ModelChecker.API.Avt.Translators;

internal static class TranslateReport
{
    /// <summary>
    /// Requires the DTO, its CheckSet and its DateDisplay to be non-null, and throws before
    /// anything is built otherwise. RunDate becomes the date of the run and of every file report.
    /// </summary>
    public static ReportRun GetReportFromApi(AvtV1ReportDto apiReport)
    {
        if (apiReport == null)
        {
            throw new ArgumentNullException(nameof(apiReport));
        }

        if (apiReport.CheckSet == null)
        {
            throw new ArgumentException(nameof(apiReport.CheckSet));
        }

        if (apiReport.DateDisplay == null)
        {
            throw new ArgumentException(nameof(apiReport.DateDisplay));
        }

        // The check set is translated once, and the instance held by the run is the one handed to
        // every file below.
        ReportRun results = new ReportRun(checkSet: TranslateCheckSet.GetCheckSetFromApi(apiReport.CheckSet), reportDate: apiReport.RunDate);

        foreach (AvtV1ReportFileDto file in apiReport.FileResults)
        {
            // Passes results.CheckSet rather than translating apiReport.CheckSet again, so all
            // file reports share the run's check set object.
            results.FileResults.Add(GetFileReportFromApi(file, apiReport.RunDate, results.CheckSet));
        }

        return results;
    }

    /// <summary>
    /// Report totals are sums over the file reports. For example, files with 3 pass/1 fail and 1
    /// pass/3 fail give PassChecks 4, FailChecks 4 and PassPercent 0.5. That value is a fraction,
    /// not a percentage.
    /// </summary>
    public static AvtV1ReportDto GetApiReportFromReport(ReportRun report)
    {
        if (report == null)
        {
            throw new ArgumentNullException(nameof(report));
        }

        CheckSetDto checkSet = TranslateCheckSet.GetApiFromCheckSet(report.CheckSet);

        // Pass and fail totals are held in locals because PassPercent below needs both of them
        // again.
        int passCount = report.FileResults.Sum(x => x.PassCount);

        int failCount = report.FileResults.Sum(x => x.FailCount);

        // The zero guard on PassPercent matters: without it, 0 passes and 0 fails would make the
        // double division yield NaN instead of 0. CheckSetId is copied from the translated check
        // set so that the two stay consistent.
        AvtV1ReportDto results = new AvtV1ReportDto
        {
            TotalChecks = report.FileResults.Sum(x => x.TotalCount),
            Id = Guid.Empty,
            PassChecks = passCount,
            FailChecks = failCount,
            HeaderValue = string.Empty,
            CountChecks = report.FileResults.Sum(x => x.ReportCount),
            Description = string.Empty,
            SkippedChecks = report.FileResults.Sum(x => x.NotRunCount),
            ErrorChecks = report.FileResults.Sum(x => x.ErrorCount),
            PassPercent = passCount + failCount == 0 ? 0 : (double)passCount / (passCount + failCount),
            ReportId = Guid.Empty.ToString(),
            ReportKey = null,
            IsCombined = false,
            Models = new List<AvtV1JobFileDto>(),
            RunDate = report.RunDate,
            StartTime = DateTime.MinValue,
            EndTime = DateTime.MinValue,
            CheckSet = checkSet,
            CheckSetId = checkSet.Id,
            JobName = string.Empty,
            DateDisplay = string.Empty,
            FileResults = report.FileResults.Select(GetApiFileFromFile).ToList()
        };

        return results;
    }

    /// <summary>
    /// Unlike the other levels, PassPercent is copied from the FileReport rather than recomputed.
    /// The file name fills both Name and DisplayName of the model DTO. OverallResult is mapped by
    /// enum name, so a name missing from ReportCheckResultType throws.
    /// </summary>
    private static AvtV1ReportFileDto GetApiFileFromFile(FileReport file)
    {
        AvtV1ReportFileDto results = new AvtV1ReportFileDto
        {
            TotalChecks = file.TotalCount,
            Id = Guid.Empty,
            PassChecks = file.PassCount,
            FailChecks = file.FailCount,
            HeaderValue = string.Empty,
            CountChecks = file.ReportCount,
            Description = string.Empty,
            SkippedChecks = file.NotRunCount,
            ErrorChecks = file.ErrorCount,
            PassPercent = file.PassPercent,
            ReportId = Guid.Empty.ToString(),
            Model = new AvtV1JobFileDto { Name = file.RevitFile, DisplayName = file.RevitFile },
            OverallResult = Enum.Parse<ReportCheckResultType>(file.OverallResult.ToString()),
            Headings = file.Headings.Select(GetApiHeadingFromHeading).ToList()
        };
        return results;
    }

    /// <summary>
    /// PassPercent is recomputed as pass/(pass+fail), with 0 when both counts are 0. ReportFileId
    /// stays null because this method has no file id to link to.
    /// </summary>
    private static ReportHeadingDto GetApiHeadingFromHeading(Heading heading)
    {
        return new ReportHeadingDto
        {
            TotalChecks = heading.TotalChecks,
            Id = heading.Id,
            PassChecks = heading.PassChecks,
            FailChecks = heading.FailChecks,
            HeaderValue = heading.HeaderValue,
            CountChecks = heading.CountChecks,
            Description = heading.Description,
            SkippedChecks = heading.SkippedChecks,
            ErrorChecks = heading.ErrorChecks,
            PassPercent = heading.PassChecks + heading.FailChecks == 0 ? 0 : (double)heading.PassChecks / (heading.PassChecks + heading.FailChecks),
            ReportFileId = null,
            Sections = heading.Sections.Select(GetApiSectionFromSection).ToList()
        };
    }

    /// <summary>
    /// Calls itself for each subsection, so the DTO nesting mirrors the section tree to any depth.
    /// ReportSectionId carries the section's own Id as a string, and the heading link is left null.
    /// </summary>
    private static AvtV1ReportSectionDto GetApiSectionFromSection(Section section)
    {
        return new AvtV1ReportSectionDto
        {
            TotalChecks = section.TotalChecks,
            Id = section.Id,
            PassChecks = section.PassChecks,
            FailChecks = section.FailChecks,
            HeaderValue = section.HeaderValue,
            CountChecks = section.CountChecks,
            Description = section.Description,
            SkippedChecks = section.SkippedChecks,
            ErrorChecks = section.ErrorChecks,
            PassPercent = section.PassChecks + section.FailChecks == 0 ? 0 : (double)section.PassChecks / (section.PassChecks + section.FailChecks),
            ReportHeadingId = null,
            ReportSectionId = section.Id.ToString(),
            Name = section.Name,
            Title = section.Title,
            SubSections = section.SubSections.Select(GetApiSectionFromSection).ToList(),
            Checks = section.Checks.Select(GetApiCheckFromCheck).ToList()
        };
    }

    /// <summary>
    /// CheckType, ResultCondition and the nested result's enums are all converted by name. A value
    /// whose name is absent from the target enum makes Enum.Parse throw ArgumentException.
    /// </summary>
    private static AvtV1ReportCheckDto GetApiCheckFromCheck(Check check)
    {
        AvtV1ReportCheckDto results = new AvtV1ReportCheckDto
        {
            TotalChecks = check.TotalChecks,
            Id = check.Id,
            PassChecks = check.PassChecks,
            FailChecks = check.FailChecks,
            HeaderValue = check.HeaderValue,
            CountChecks = check.CountChecks,
            Description = check.Description,
            SkippedChecks = check.SkippedChecks,
            ErrorChecks = check.ErrorChecks,
            PassPercent = check.PassChecks + check.FailChecks == 0 ? 0 : (double)check.PassChecks / (check.PassChecks + check.FailChecks),
            ReportSectionId = null,
            IsRequired = check.IsRequired,
            Name = check.Name,
            CheckType = Enum.Parse<ReportCheckType>(check.CheckType.ToString()),
            ResultCondition = Enum.Parse<ReportCheckResultCondition>(check.ResultCondition.ToString()),
            FailureMessage = check.FailureMessage,
            CheckResult = GetApiCheckResultFromCheckResult(check.CheckResult),
            IsReporting = check.IsReporting
        };

        return results;
    }

    /// <summary>
    /// ReportCheckId is a new random GUID on every call, so translating the same report twice
    /// yields different ids. TotalDisplay counts all list items, while ListItems keeps only
    /// ElementDataRevit entries, so the two can differ when other ElementData kinds are present.
    /// </summary>
    private static AvtV1ReportCheckResultDto GetApiCheckResultFromCheckResult(CheckResult result)
    {
        return new AvtV1ReportCheckResultDto
        {
            ReportCheckId = Guid.NewGuid().ToString(),
            TotalDisplay = result.ListItems.Count.ToString(),
            ListItems = result.ListItems.OfType<ElementDataRevit>().Select(GetApiElementDataFromElementData).ToList(),
            ShowValues = result.ShowValues,
            ResultCustomValue = result.ResultCustomValue,
            ErrorMessage = result.ErrorMessage,
            CheckWasRun = result.CheckWasRun,
            HasError = result.HasError,
            Result = Enum.Parse<Autodesk.ValidationTool.DataModel.V1.Model.Reports.ReportCheckResultType>(result.Result.ToString()),
            ReportResultTooltip = result.ReportResultTooltip,
            ShowFailureMessage = result.ShowFailureMessage,
            ShowTotalCount = result.ShowTotalCount,
            HasCustomValue = result.HasCustomValue,
            ShowList = result.ShowList,
            ShowCountColumn = result.ShowCountColumn,
            NonCountedItemsListMode = Enum.Parse<Autodesk.ValidationTool.DataModel.V1.Model.Reports.ReportListMode>(result.NonCountedItemsListMode.ToString())
        };
    }

    /// <summary>
    /// Each Has flag is true only when the matching string has a non-whitespace character. For
    /// example, "Walls" gives true, while null, "" or "  " give false.
    /// </summary>
    private static AvtV1ReportElementDataDto GetApiElementDataFromElementData(ElementDataRevit data)
    {
        return new AvtV1ReportElementDataDto
        {
            Id = (int)data.ID,
            FamilyName = data.FamilyName,
            TypeName = data.TypeName,
            CategoryName = data.CategoryName,
            Name = data.Name,
            ItemsCount = data.ItemsCount,
            Value = data.Value,
            AllowShow = data.AllowShow,
            HasCategory = !string.IsNullOrWhiteSpace(data.CategoryName),
            HasFamily = !string.IsNullOrWhiteSpace(data.FamilyName),
            HasType = !string.IsNullOrWhiteSpace(data.TypeName),
            HasName = !string.IsNullOrWhiteSpace(data.Name)
        };
    }

    /// <summary>
    /// Builds one file report that is bound to the shared check set and the run date. Headings are
    /// appended in DTO order, each translated against the same check set.
    /// </summary>
    private static FileReport GetFileReportFromApi(AvtV1ReportFileDto apiFile, DateTime reportDate, CheckSet checkSet)
    {
        if (apiFile == null)
        {
            throw new ArgumentNullException(nameof(apiFile));
        }

        if (checkSet == null)
        {
            throw new ArgumentNullException(nameof(checkSet));
        }

        FileReport results = new FileReport(checkSet, apiFile.RevitFile, reportDate);

        foreach (ReportHeadingDto heading in apiFile.Headings)
        {
            results.Headings.Add(GetHeadingFromApi(heading, checkSet));
        }

        return results;
    }

    /// <summary>
    /// The heading is built first so that each section can be constructed with it as owner before
    /// the section is added. The DTO Guid Id becomes the heading's string id.
    /// </summary>
    private static Heading GetHeadingFromApi(ReportHeadingDto apiHeading, CheckSet checkSet)
    {
        if (apiHeading == null)
        {
            throw new ArgumentNullException(nameof(apiHeading));
        }

        if (checkSet == null)
        {
            throw new ArgumentNullException(nameof(checkSet));
        }

        Heading heading = new Heading(apiHeading.HeaderValue, checkSet, apiHeading.Description, apiHeading.Id.ToString());

        foreach (AvtV1ReportSectionDto section in apiHeading.Sections)
        {
            heading.AddSection(GetSectionFromApi(section, heading));
        }

        return heading;
    }

    /// <summary>
    /// Subsections are built with the same heading as owner, not with this section, and are added
    /// before this section's checks. Each check is given this section as its parent.
    /// </summary>
    private static Section GetSectionFromApi(AvtV1ReportSectionDto apiSection, Heading heading)
    {
        if (apiSection == null)
        {
            throw new ArgumentNullException(nameof(apiSection));
        }

        if (heading == null)
        {
            throw new ArgumentNullException(nameof(heading));
        }

        Section section = new Section(heading, apiSection.Id.ToString())
        {
            Description = apiSection.Description,
            Name = apiSection.Name,
            Title = apiSection.Title
        };

        // Recursion here follows the DTO subsection nesting, so the depth of the built tree
        // matches the input.
        foreach (AvtV1ReportSectionDto subsection in apiSection.SubSections)
        {
            section.AddSection(GetSectionFromApi(subsection, heading));
        }

        foreach (AvtV1ReportCheckDto check in apiSection.Checks)
        {
            section.AddCheck(GetCheckFromApi(check, section));
        }

        return section;
    }

    /// <summary>
    /// The check takes its check set from the parent section, so every check under a heading shares
    /// the set passed in at file level. The non-generic Enum.Parse converts by name and throws for
    /// a name unknown to the internal enum.
    /// </summary>
    private static Check GetCheckFromApi(AvtV1ReportCheckDto apiCheck, Section parent)
    {
        if (apiCheck == null)
        {
            throw new ArgumentNullException(nameof(apiCheck));
        }

        if (parent == null)
        {
            throw new ArgumentNullException(nameof(parent));
        }

        Check check = new Check(parent.CheckSet, apiCheck.Id.ToString())
        {
            CheckType = (Enums.CheckTypes)Enum.Parse(typeof(Enums.CheckTypes), apiCheck.CheckType.ToString()),
            Description = apiCheck.Description,
            FailureMessage = apiCheck.FailureMessage,
            Name = apiCheck.Name,
            ResultCondition = (Enums.ResultConditions)Enum.Parse(typeof(Enums.ResultConditions), apiCheck.ResultCondition.ToString()),
            ParentSection = parent,
            HeaderValue = apiCheck.HeaderValue
        };

        // The result is filled only after construction, by writing into the check's existing
        // CheckResult object.
        SetCheckResultFromApi(check, apiCheck.CheckResult);

        return check;
    }

    /// <summary>
    /// Only five result properties plus the list items are copied. Every other CheckResult property
    /// keeps whatever the check already held.
    /// </summary>
    private static void SetCheckResultFromApi(Check check, AvtV1ReportCheckResultDto apiResult)
    {
        check.CheckResult.CheckWasRun = apiResult.CheckWasRun;
        check.CheckResult.ErrorMessage = apiResult.ErrorMessage;
        check.CheckResult.ResultCustomValue = apiResult.ResultCustomValue;
        check.CheckResult.ShowCountColumn = apiResult.ShowCountColumn;
        check.CheckResult.ShowValues = apiResult.ShowValues;

        // Items are appended to ListItems in DTO order, without clearing what the list already
        // held.
        foreach (ElementData eData in apiResult.ListItems.Select(GetElementDataFromApi))
        {
            check.CheckResult.ListItems.Add(eData);
        }
    }

    /// <summary>
    /// Always produces an ElementDataRevit, so on an outbound translation these items pass the
    /// OfType&lt;ElementDataRevit&gt; filter and are not dropped.
    /// </summary>
    private static ElementData GetElementDataFromApi(AvtV1ReportElementDataDto apiElement)
    {
        return new ElementDataRevit
        {
            AllowShow = apiElement.AllowShow,
            Name = apiElement.Name,
            FamilyName = apiElement.FamilyName,
            TypeName = apiElement.TypeName,
            CategoryName = apiElement.CategoryName,
            Value = apiElement.Value,
            ItemsCount = apiElement.ItemsCount,
            ID = apiElement.Id
        };
    }
}
