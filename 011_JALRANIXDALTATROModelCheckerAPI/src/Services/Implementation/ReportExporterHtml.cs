/*
 * Renders a model-checking report run as HTML pages and writes one page per checked file into an
 * export folder. The constructor loads six embedded HTML templates once, and every rendering step
 * copies a template and swaps its double-asterisk placeholders for values. Export calls
 * GetReportText once per file result, making that result the active one. GetReportText fills the
 * shell with check-set metadata and a tab strip, then the per-file summary, then the nested
 * heading, section and check markup built recursively by GetHeading, GetSection, GetCheck and
 * BuildListView. ClipboardHTML wraps an already rendered page in a clipboard header.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Converters;
using System.Reflection;
using System.Security;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation
{
    /// <summary>
    /// HTML export version
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class ReportExporterHtml : IReportExporter
    {
        /// <summary>
        /// Marks both ends of a template token, so the placeholder name "Title" matches the text
        /// **Title** in a template.
        /// </summary>
        private const string _replaceQualifier = "**";

        /// <summary>
        /// Holds the label and image overrides. Each option left null falls back to a resource
        /// string or a built-in default at the point of use.
        /// </summary>
        private readonly HtmlExportOptions _options;
        /// <summary>
        /// Raw template texts, read once in the constructor and never changed. Each render works on
        /// a copy, because ReplacePlaceHolder returns a new string.
        /// </summary>
        private readonly string _rptShell;
        private readonly string _rptTab;
        private readonly string _rptFileReport;
        private readonly string _rptHeading;
        private readonly string _rptSection;
        private readonly string _rptCheck;

        public ReportExporterHtml() : this(null)
        {
        }

        public ReportExporterHtml(HtmlExportOptions options)
        {
            // With the parameterless constructor the options are null, so an empty options object
            // is used and every label takes its default.
            _options = options ?? new HtmlExportOptions();

            // read report templates
            var rptNamespace = typeof(ReportExporterHtml).Namespace + ".ReportTemplates";
            // The templates are embedded resources named after this class's namespace plus
            // ".ReportTemplates". Moving the class to another namespace changes the resource names
            // it looks up.
            var assembly = typeof(ReportExporterHtml).Assembly;
            _rptShell = CommonUtility.GetEmbeddedText(assembly, rptNamespace + ".Tmp_Rpt_Shell.html");
            _rptTab = CommonUtility.GetEmbeddedText(assembly, rptNamespace + ".Tmp_Rpt_Tab.html");
            _rptHeading = CommonUtility.GetEmbeddedText(assembly, rptNamespace + ".Tmp_Rpt_Detail_Heading.html");
            _rptSection = CommonUtility.GetEmbeddedText(assembly, rptNamespace + ".Tmp_Rpt_Detail_Section.html");
            // Concatenating with an empty string turns a null result into an empty one. The blank
            // check below rejects that case anyway.
            _rptCheck = string.Empty + CommonUtility.GetEmbeddedText(assembly, rptNamespace + ".Tmp_Rpt_Detail_Check.html");
            _rptFileReport = CommonUtility.GetEmbeddedText(assembly, rptNamespace + ".Tmp_Rpt_FileReport.html");

            // Any template that is missing, empty or only whitespace stops construction, so the
            // render methods can assume that all six templates hold text.
            if (string.IsNullOrWhiteSpace(_rptSection) || string.IsNullOrWhiteSpace(_rptTab)
                || string.IsNullOrWhiteSpace(_rptCheck) || string.IsNullOrWhiteSpace(_rptShell)
                || string.IsNullOrWhiteSpace(_rptHeading) || string.IsNullOrWhiteSpace(_rptFileReport))
            {
                throw new Exception(MCResources.Warning_BlankReportTemplates);
            }
        }

        /// <summary>
        /// Export a report to HTML
        /// </summary>
        public void Export(ReportRun report, ExportOptions options)
        {
            // A null report or options object, or an empty export location, fails before any file
            // is written.
            if (report is null) { throw new ArgumentNullException(nameof(report)); }
            if (options is null) { throw new ArgumentNullException(nameof(options)); }

            if (string.IsNullOrEmpty(options.ExportLocation))
            {
                throw new ArgumentOutOfRangeException(nameof(ExportOptions.ExportLocation),
                    MCResources.Warning_ExportExcel_LocationBlank);
            }

            // Each file result is rendered with itself as the active result. The other results
            // still appear as tabs on every page.
            foreach (var fileResult in report.FileResults)
            {
                var exportText = this.GetReportText(report, fileResult);
                
                // make export folder (if required) and save contents to file
                if (!Directory.Exists(options.ExportLocation))
                {
                    // Creates the folder on the first pass if it is missing. Later passes find
                    // that it exists.
                    Directory.CreateDirectory(options.ExportLocation);
                }

                // An unsaved model has no real path, so its default text is used with the
                // asterisks stripped to build a file name. Any other path is reduced to its bare
                // file name.
                var modelName = fileResult.RevitFile == CommonResources.DefaultText_UnsavedFile ?
                    CommonResources.DefaultText_UnsavedFile.Replace("*", string.Empty) :
                    Path.GetFileNameWithoutExtension(fileResult.RevitFile);

                // The page name is the model file name plus ".html", matching the links that
                // GenerateTab writes. Two results with the same model name write to the same path,
                // and the later one replaces the earlier one.
                var exportPath = Path.Combine(options.ExportLocation, $"{modelName}.html");

                SaveFile(exportText, exportPath);
            }
        }

        /// <summary>
        /// Get the full HTML corresponding to current report and override active result (if supplied)
        /// </summary>
        /// <param name="report">Active report run object</param>
        /// <param name="activeResultOverride">Override HTML contents so that it displayed a different result as active (use for export)</param>
        /// <returns>Full HTML report doc for report/result pair</returns>
        public string GetReportText(ReportRun report, FileReport activeResultOverride = null)
        {
            // Export passes each file result here as an override. Callers that pass none render
            // the report's current active result, and if that is also null the method throws.
            var activeResult = activeResultOverride ?? report.ActiveResult;

            if (activeResult is null)
            {
                throw new InvalidOperationException("Either active result or override result must be set");
            }

            // build tabs
            var tabs = string.Empty;
            // Tabs come in the order of FileResults. A tab is marked active when its RevitFile
            // string equals the active result's, so two results with the same path would both show
            // as active.
            foreach (var vm in report.FileResults)
            {
                tabs += GenerateTab(vm, vm.RevitFile == activeResult.RevitFile);
            }

            // populate html
            var html = _rptShell;
            // String.Replace removes a token when the new value is null. A null label or field
            // therefore leaves the placeholder empty rather than showing the token.
            html = ReplacePlaceHolder(html, "AppName", _options.AppName ?? CommonResources.Application_Title_MC_Long);
            html = ReplacePlaceHolder(html, "AppImage", _options.AppImage ?? "https://assets.example/modelchecker/reports/Icon_MCXR_24.png");
            html = ReplacePlaceHolder(html, "LabelTitle", _options.LabelTitle ?? CommonResources.Label_Title);
            html = ReplacePlaceHolder(html, "LabelDate", _options.LabelDate ?? CommonResources.Label_Date);
            html = ReplacePlaceHolder(html, "LabelAuthor", _options.LabelAuthor ?? CommonResources.Label_Author);
            html = ReplacePlaceHolder(html, "LabelDescription", _options.LabelDescription ?? CommonResources.Label_Description);
            // Check-set values are XML-escaped before insertion. The tab markup and the generated
            // summary fragments are inserted without escaping because they are markup themselves.
            html = ReplacePlaceHolder(html, "ChecksetImage", SecurityElement.Escape(report.CheckSet.ImagePath));
            html = ReplacePlaceHolder(html, "ConfigTitle", SecurityElement.Escape(report.CheckSet.Title));
            // The last-update value goes through the same converter used for on-screen display. A
            // null result from the converter leaves ConfigDate empty.
            var dateTime = new ConvLastUpdate().Convert(report.CheckSet.LastUpdate, typeof(DateTime), null, CultureInfo.CurrentCulture)?.ToString();
            html = ReplacePlaceHolder(html, "ConfigDate", dateTime);
            html = ReplacePlaceHolder(html, "ConfigAuthor", SecurityElement.Escape(report.CheckSet.Author));
            html = ReplacePlaceHolder(html, "ConfigDescription", SecurityElement.Escape(report.CheckSet.Description));
            html = ReplacePlaceHolder(html, "Tabs", tabs);

            var reportContent = _rptFileReport;
            reportContent = ReplacePlaceHolder(reportContent, "LabelCheckSummary",
                _options.LabelCheckSummary ?? MCResources.Label_CheckSummaryTitle);
            reportContent = ReplacePlaceHolder(reportContent, "LabelReportDate",
                _options.LabelReportDate ?? MCResources.Label_ReportDate);
            reportContent = ReplacePlaceHolder(reportContent, "LabelRevitFilePath",
                _options.LabelRevitFilePath ?? MCResources.Label_RevitFilePath);
            reportContent = ReplacePlaceHolder(reportContent, "LabelChecksetFile",
                _options.LabelCheckSetFile ?? MCResources.Label_ChecksetFile);

            // The pass-rate text comes from the display converter, but the colour band below reads
            // PassPercent directly.
            var passRate = (string)new ConvPassPercent().Convert(activeResult, typeof(string), null, CultureInfo.CurrentCulture);
            reportContent = ReplacePlaceHolder(reportContent, "PassRate", passRate);
            // Results that have no pass or fail checks get a class name that the template can use
            // to hide the overall score.
            reportContent = ReplacePlaceHolder(reportContent, "ResultShownClass", activeResult.HasPassFail ? "overallShown" : "overallHidden");
            // Bands: below 70 is low, 70 up to but not including 90 is medium, and 90 or more is
            // high. For example, 85 gives resultMedium and 90 gives resultHigh.
            if (activeResult.PassPercent < 70)
            {
                reportContent = ReplacePlaceHolder(reportContent, "ResultClass", "resultLow");
            }
            else if (activeResult.PassPercent < 90)
            {
                reportContent = ReplacePlaceHolder(reportContent, "ResultClass", "resultMedium");
            }
            else
            {
                reportContent = ReplacePlaceHolder(reportContent, "ResultClass", "resultHigh");
            }

            // The report date and checked file each appear under two token names (ResultDate and
            // ReportDate, ResultRevitFile and RevitFile), so the file-report template may use
            // either one.
            reportContent = ReplacePlaceHolder(reportContent, "ResultDate", activeResult.DateDisplay);
            reportContent = ReplacePlaceHolder(reportContent, "ResultRevitFile", SecurityElement.Escape(activeResult.RevitFile));
            reportContent = ReplacePlaceHolder(reportContent, "ResultChecksetFile", SecurityElement.Escape(activeResult.CheckSetFile));
            var breakdown = (string)new ConvCheckBreakdown().Convert(activeResult, typeof(string), null, CultureInfo.CurrentCulture);
            reportContent = ReplacePlaceHolder(reportContent, "ResultBreakdown", breakdown);
            // RevitFileName takes the converter's display form of the path, while RevitFile below
            // inserts the full escaped path.
            var fileName = (string)new ConvFileNameDisplay().Convert(activeResult.RevitFile, typeof(string), null, CultureInfo.CurrentCulture);
            reportContent = ReplacePlaceHolder(reportContent, "RevitFileName", SecurityElement.Escape(fileName));
            reportContent = ReplacePlaceHolder(reportContent, "RevitFile", SecurityElement.Escape(activeResult.RevitFile));
            reportContent = ReplacePlaceHolder(reportContent, "ReportDate", activeResult.DateDisplay);
            reportContent = ReplacePlaceHolder(reportContent, "ConfigFile", SecurityElement.Escape(activeResult.CheckSetFile));
            
            // The per-file summary is filled in completely as its own string before it goes into
            // the shell's FileData slot.
            html = ReplacePlaceHolder(html, "FileData", reportContent);

            // build sections
            var contentSections = string.Join("\n", activeResult.Headings.Select(GetHeading));
            html = ReplacePlaceHolder(html, "CheckStructure", contentSections);

            return html;
        }

        /// <summary>
        /// Returns the header and then the unchanged HTML. The header has start and end offsets
        /// only and no fragment markers.
        /// </summary>
        public string ClipboardHTML(string standardHTML)
        {
            // Builds the clipboard HTML header. StartHTML is fixed at 46 and EndHTML is the 46
            // header characters plus the length of the HTML in characters; offsets
            // count characters, so non-ASCII text shifts them.
            string cbData = "Version:0.9\n";
            cbData += "StartHTML:0000046\n";
            int localStandardHTMLLen = standardHTML.Length;
            string localEndHTML = (localStandardHTMLLen + 46).ToString();
            // Left-pads the length with zeros to seven digits, and because the loop body runs
            // before the test it always adds at least one zero. An offset of 1234 gives
            // "0001234"; an offset of 12345678 gives "012345678", nine digits.
            do
            {
                localEndHTML = "0" + localEndHTML;
            } while (localEndHTML.Length < 7);
            cbData = cbData + "EndHTML:" + localEndHTML + "\n";
            cbData += standardHTML;
            return cbData;
        }

        /// <summary>
        /// Builds one tab whose label and link target are both the file name without extension. The
        /// link matches the page name that Export writes for saved models.
        /// </summary>
        private string GenerateTab(FileReport vm, bool showActive)
        {
            if (vm is null) { throw new ArgumentNullException(nameof(vm)); }

            var tab = ReplacePlaceHolder(_rptTab, "TabName", SecurityElement.Escape(Path.GetFileNameWithoutExtension(vm.RevitFile)));
            tab = ReplacePlaceHolder(tab, "TabClass", showActive ? "tabItemActive" : "tabItem");
            tab = ReplacePlaceHolder(tab, "RefLink", SecurityElement.Escape(Path.GetFileNameWithoutExtension(vm.RevitFile) + ".html"));
            return tab;
        }

        /// <summary>
        /// File.CreateText creates the file, or overwrites an existing one, and writes UTF-8 text.
        /// Close flushes the content to disk.
        /// </summary>
        private void SaveFile(string html, string filePath)
        {
            if (html is null) { throw new ArgumentNullException(nameof(html)); }
            if (filePath is null) { throw new ArgumentNullException(nameof(filePath)); }

            //write string to file
            var objWriter = File.CreateText(filePath);
            objWriter.Write(html);
            objWriter.Close();

        }

        /// <summary>
        /// Performs string.Replace with prefix and sufffix ** around the placeHolder
        /// </summary>
        private string ReplacePlaceHolder(string fullString, string placeHolder, string newValue)
        {
            // A null template or token name throws. A null replacement value is allowed and
            // removes the token.
            if (fullString is null) { throw new ArgumentNullException(nameof(fullString)); }
            if (placeHolder is null) { throw new ArgumentNullException(nameof(placeHolder)); }
            var placeholderToken = _replaceQualifier + placeHolder + _replaceQualifier;
            return fullString.Replace(placeholderToken, newValue);
        }

        /// <summary>
        /// Builds one heading block: escaped title and description, a coloured summary, and all its
        /// sections concatenated with nothing between them.
        /// </summary>
        private string GetHeading(Heading heading)
        {
            if (heading is null) { throw new ArgumentNullException(nameof(heading)); }

            var sectionText = _rptHeading;
            sectionText = ReplacePlaceHolder(sectionText, "Title", SecurityElement.Escape(heading.HeaderValue));
            var breakdown = (string)new ConvFormattedSummary().Convert(heading, typeof(string), null, CultureInfo.CurrentCulture);
            // The summary converter produces markup with colour attributes in an alpha-prefixed
            // form. Dropping the "FF" alpha and renaming the attribute gives inline CSS, so
            // Foreground="#FF00AA00" becomes style="color: #00AA00". A null summary clears the
            // placeholder.
            sectionText = ReplacePlaceHolder(sectionText, "Breakdown", breakdown?.Replace("Foreground=\"#FF", "style=\"color: #"));
            sectionText = ReplacePlaceHolder(sectionText, "Description", SecurityElement.Escape(heading.Description));
            var sectionList = string.Join(string.Empty, heading.Sections.Select(GetSection));
            sectionText = ReplacePlaceHolder(sectionText, "Content", sectionList);

            return sectionText;
        }

        /// <summary>
        /// Renders a section and then its sub-items in order, recursing for nested sections, so the
        /// depth of the output follows the depth of the data.
        /// </summary>
        private string GetSection(Section section)
        {
            if (section is null) { throw new ArgumentNullException(nameof(section)); }

            var sectionText = _rptSection;
            sectionText = ReplacePlaceHolder(sectionText, "Title", SecurityElement.Escape(section.HeaderValue));
            var breakdown = (string)new ConvFormattedSummary().Convert(section, typeof(string), null, CultureInfo.CurrentCulture);
            sectionText = ReplacePlaceHolder(sectionText, "Breakdown", breakdown?.Replace("Foreground=\"#FF", "style=\"color: #"));
            sectionText = ReplacePlaceHolder(sectionText, "Description", SecurityElement.Escape(section.Description));

            // get potential sub-items (sections or checks)
            var sectionSubItems = string.Empty;
            foreach (var structureItem in section.SubItems)
            {
                // Sub-items that are neither a Section nor a Check are skipped and add no output.
                if (structureItem is Section subSection)
                {
                    sectionSubItems += GetSection(subSection);
                }
                else if (structureItem is Check check)
                {
                    sectionSubItems += GetCheck(check);
                }
            }
            sectionText = ReplacePlaceHolder(sectionText, "Content", sectionSubItems);
            return sectionText;
        }

        /// <summary>
        /// Builds one check block from the check template. The result status picks the icon, and
        /// the optional blocks appear only when the result's flags ask for them.
        /// </summary>
        private string GetCheck(Check check)
        {
            if (check == null) { throw new ArgumentNullException(nameof(check)); }

            var checkText = _rptCheck;

            // Each known result value maps to its own icon. Any other value throws, so adding a
            // new result value needs a matching case here.
            switch (check.CheckResult.Result)
            {
                case CheckResults.Pass:
                    checkText = ReplacePlaceHolder(checkText, "ResultImage",
                        "https://assets.example/modelchecker/reports/Icon_Report_Pass_26.png");
                    break;
                case CheckResults.Fail:
                    checkText = ReplacePlaceHolder(checkText, "ResultImage",
                        "https://assets.example/modelchecker/reports/Icon_Report_Fail_26.png");
                    break;
                case CheckResults.Error:
                    checkText = ReplacePlaceHolder(checkText, "ResultImage",
                        "https://assets.example/modelchecker/reports/Icon_Error_26.png");
                    break;
                case CheckResults.Report:
                    checkText = ReplacePlaceHolder(checkText, "ResultImage",
                        "https://assets.example/modelchecker/reports/Icon_Report_Report_26.png");
                    break;
                case CheckResults.NotRun:
                    checkText = ReplacePlaceHolder(checkText, "ResultImage",
                        "https://assets.example/modelchecker/reports/Icon_Report_NotRun_26.png");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            checkText = ReplacePlaceHolder(checkText, "ResultTooltip", SecurityElement.Escape(check.CheckResult.ReportResultTooltip));
            checkText = ReplacePlaceHolder(checkText, "Title", SecurityElement.Escape(check.HeaderValue));
            checkText = ReplacePlaceHolder(checkText, "Description", SecurityElement.Escape(check.Description));
            // Optional blocks resolve to an empty string when their flag is off, so the token is
            // always consumed and never left visible in the output.
            checkText = ReplacePlaceHolder(checkText, "FailureMessage",
                check.CheckResult.ShowFailureMessage
                    ? "<div class=\"portalHeadlineText\" style=\"margin-top: 15px\">" + SecurityElement.Escape(check.FailureMessage) +
                      "</div>"
                    : string.Empty);
            checkText = ReplacePlaceHolder(checkText, "TotalCount", !check.CheckResult.ShowTotalCount
                ? string.Empty
                : $"<div class=\"portalHeadlineText\" style=\"margin-top: 15px\">{_options.LabelCount ?? MCResources.Label_Count}: {Utility.GetTotalDisplay(check.CheckResult.ListItems)}</div>");

            // The custom value is formatted with the current culture before escaping. A null value
            // becomes an empty string.
            checkText = ReplacePlaceHolder(checkText, "CustomValue", !check.CheckResult.HasCustomValue
                ? string.Empty
                : $"<div class=\"portalHeadlineText\" style=\"margin-top: 15px\">{_options.LabelResultTitle ?? MCResources.Label_ResultTitle}: {SecurityElement.Escape(Convert.ToString(check.CheckResult.ResultCustomValue, CultureInfo.CurrentCulture))}</div>");

            checkText = ReplacePlaceHolder(checkText, "Error", !check.CheckResult.HasError
                ? string.Empty
                : $"<div class=\"portalHeadlineText\" style=\"margin-top: 15px\">{_options.LabelError ?? CommonResources.Label_Error}</div><div class=\"portalStandardText\" style=\"margin-top: 15px\">{SecurityElement.Escape(check.CheckResult.ErrorMessage)}</div>");
            // The item table is built only when ShowList is set. Otherwise the slot is emptied.
            checkText = ReplacePlaceHolder(checkText, "ItemList", check.CheckResult.ShowList ? this.BuildListView(check) : string.Empty);

            return checkText;
        }

        /// <summary>
        /// Builds the item table for a check. Header cells and row cells are emitted in one fixed
        /// column order, and each optional column is kept only when at least one item has a value
        /// for it.
        /// </summary>
        private string BuildListView(Check check)
        {
            if (check == null) { throw new ArgumentNullException(nameof(check)); }
            
            // Column flags are computed from the full ListItems, while the rows below come from
            // ListItemsView. Whether a column appears therefore depends on every item, not only
            // the ones shown.
            var hasElementID = check.CheckResult.ListItems.OfType<ElementDataRevit>().Any();
            // A column appears if any item has a non-empty value. For example, with three Revit
            // items of which only one has a FamilyName, the Family column is shown and the other
            // two rows get empty cells.
            var hasCategory = check.CheckResult.ListItems.OfType<ElementDataRevit>().Any(x => !string.IsNullOrEmpty(x.CategoryName));
            var hasFamily = check.CheckResult.ListItems.OfType<ElementDataRevit>().Any(x => !string.IsNullOrEmpty(x.FamilyName));
            var hasType = check.CheckResult.ListItems.OfType<ElementDataRevit>().Any(x => !string.IsNullOrEmpty(x.TypeName));
            var hasName = check.CheckResult.ListItems.OfType<ElementDataRevit>().Any(x => !string.IsNullOrEmpty(x.Name));
            var hasFileName = check.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.FileName));
            var hasFilePath = check.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.FilePath));
            var hasPropertySetName = check.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.PropertySetName));
            var hasPropertyName = check.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.PropertyName));
            var hasPropertyValue = check.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.PropertyValue));
            var hasSoftwareObjectType = check.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.SoftwareObjectType));
            var hasObjectType = check.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.ObjectType));
            var hasObjectName = check.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.ObjectName));
            var hasObjectHandle = check.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.ObjectHandle));

            // Revit columns come first, then CAD columns, with the value column last. The row code
            // below has to add cells in this same order or cells will sit under the wrong header.
            var headerList = string.Empty;
            if (check.CheckResult.ShowCountColumn)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelCount ?? MCResources.Label_Count) + "</th>";
            }
            if (hasCategory)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelCategory ?? CommonResources.Label_Category) + "</th>";
            }
            if (hasFamily)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelFamily ?? CommonResources.Label_Family) + "</th>";
            }
            if (hasType)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelType ?? CommonResources.Label_Type) + "</th>";
            }
            if (hasName)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelName ?? CommonResources.Label_Name) + "</th>";
            }
            // The ID header needs at least one Revit item and a check that is not a reporting
            // check. Revit rows add their ID cell under the same reporting test.
            if (hasElementID && !check.IsReporting)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelId ?? CommonResources.Label_ID) + "</th>";
            }
            if (hasFileName)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelFileName ?? MCResources.CheckTitle_FileName) + "</th>";
            }
            if (hasFilePath)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelFilePath ?? "File Path") + "</th>";
            }
            if (hasPropertySetName)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelPropertySetName ?? "Property Set Name") + "</th>";
            }
            if (hasPropertyName)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelPropertyName ?? "Property Name") + "</th>";
            }
            if (hasPropertyValue)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelPropertyValue ?? "Property Value") + "</th>";
            }
            if (hasSoftwareObjectType)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelSoftwareObjectType ?? "Software Object Type") + "</th>";
            }
            if (hasObjectType)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelObjectType ?? "Object Type") + "</th>";
            }
            if (hasObjectName)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelObjectName ?? "Object Name") + "</th>";
            }
            if (hasObjectHandle)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelObjectHandle ?? "Object Handle") + "</th>";
            }
            if (check.CheckResult.ShowValues)
            {
                headerList += "<th>" + SecurityElement.Escape(_options.LabelValue ?? CommonResources.Label_Value) + "</th>";
            }

            //put header together
            headerList = "<tr>" + headerList + "</tr>";

            var rows = new List<string>();
            // Each row is cast to ElementData during enumeration, then branched by its concrete
            // type.
            foreach (ElementData item in check.CheckResult.ListItemsView)
            {
                var rowList = string.Empty;
                if (item is ElementDataRevit revitData)
                {
                    // The count and value cells follow ShowCountColumn and ShowValues, matching
                    // their headers.
                    if (check.CheckResult.ShowCountColumn)
                    {
                        // The count is converted with ToString and escaped like any other cell.
                        rowList += "<td>" + SecurityElement.Escape(item.ItemsCount.ToString()) + "</td>";
                    }

                    if (hasCategory)
                    {
                        rowList += "<td>" + SecurityElement.Escape(revitData.CategoryName) + "</td>";
                    }

                    if (hasFamily)
                    {
                        rowList += "<td>" + SecurityElement.Escape(revitData.FamilyName) + "</td>";
                    }

                    if (hasType)
                    {
                        rowList += "<td>" + SecurityElement.Escape(revitData.TypeName) + "</td>";
                    }

                    if (hasName)
                    {
                        rowList += "<td>" + SecurityElement.Escape(revitData.Name) + "</td>";
                    }

                    if (!check.IsReporting)
                    {
                        // The element ID is written as text and escaped, even though it is an
                        // identifier rather than free text.
                        rowList += "<td>" + SecurityElement.Escape(revitData.ID.ToString()) + "</td>";
                    }

                    if (check.CheckResult.ShowValues)
                    {
                        rowList += "<td>" + SecurityElement.Escape(revitData.Value) + "</td>";
                    }
                }
                else if (item is ElementDataCad cadData)
                {
                    if (check.CheckResult.ShowCountColumn)
                    {
                        rowList += "<td>" + SecurityElement.Escape(item.ItemsCount.ToString()) + "</td>";
                    }
                    if (hasFileName)
                    {
                        rowList += "<td>" + SecurityElement.Escape(cadData.FileName) + "</td>";
                    }
                    if (hasFilePath)
                    {
                        rowList += "<td>" + SecurityElement.Escape(cadData.FilePath) + "</td>";
                    }
                    if (hasPropertySetName)
                    {
                        rowList += "<td>" + SecurityElement.Escape(cadData.PropertySetName) + "</td>";
                    }
                    if (hasPropertyName)
                    {
                        rowList += "<td>" + SecurityElement.Escape(cadData.PropertyName) + "</td>";
                    }
                    if (hasPropertyValue)
                    {
                        rowList += "<td>" + SecurityElement.Escape(cadData.PropertyValue) + "</td>";
                    }
                    if (hasSoftwareObjectType)
                    {
                        rowList += "<td>" + SecurityElement.Escape(cadData.SoftwareObjectType) + "</td>";
                    }
                    if (hasObjectType)
                    {
                        rowList += "<td>" + SecurityElement.Escape(cadData.ObjectType) + "</td>";
                    }
                    if (hasObjectName)
                    {
                        rowList += "<td>" + SecurityElement.Escape(cadData.ObjectName) + "</td>";
                    }
                    if (hasObjectHandle)
                    {
                        rowList += "<td>" + SecurityElement.Escape(cadData.ObjectHandle) + "</td>";
                    }
                    if (check.CheckResult.ShowValues)
                    {
                        // CAD items have no value field. An empty cell keeps these rows the same
                        // width as the value header.
                        rowList += "<td></td>";
                    }
                } 
                else
                {
                    // Any ElementData subtype other than the Revit and CAD forms stops the whole
                    // render with an exception that names the unsupported type.
                    throw new InvalidOperationException($"Type of element data {item.GetType().FullName} was not supported");
                }

                //put row together
                rows.Add("<tr>" + rowList + "</tr>");
            }

            // The table sits inside a scroll container. Rows are joined by newlines, and an empty
            // view yields a table with only the header row.
            var html = $"<div class=\"tableScroll\">\n<table class=\"itemList\">\n{headerList}\n{string.Join("\n", rows)}\n</table>\n</div>";

            return html;
        }
    }
}
