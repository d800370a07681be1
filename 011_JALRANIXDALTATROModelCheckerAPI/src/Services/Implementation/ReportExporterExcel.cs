/*
 * Exports a model-check report run to an .xlsx workbook by copying an embedded template to the
 * target path and filling its sheets with one row per file, one per check and one per listed
 * element. Export validates its arguments, prepares the folder, replaces any existing file, writes
 * the template, and only then opens that file with OfficeOpenXml, since the package reads the
 * template copy from disk. Keeping the Revit or the ACAD element sheet is decided once for the
 * whole run. Each sheet has its own row counter that only moves forward, so rows from every file
 * stack below each other.
 */
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using OfficeOpenXml;
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation
{
    /// <summary>
    /// Holds no state; each Export call works only on its arguments and the file at ExportLocation.
    /// </summary>
    public class ReportExporterExcel : IReportExporter
    {
        public void Export(ReportRun report, ExportOptions options)
        {
            if (report == null)
            {
                throw new ArgumentNullException(nameof(report));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // perform validations
            if (string.IsNullOrEmpty(options.ExportLocation))
            {
                // A null or empty location is rejected with a localized message before any file
                // system work starts.
                throw new ArgumentOutOfRangeException(nameof(ExportOptions.ExportLocation), MCResources.Warning_ExportExcel_LocationBlank);
            }

            // create directories
            string dir = Path.GetDirectoryName(options.ExportLocation);
            // GetDirectoryName gives an empty or null result for a bare file name such as
            // "report.xlsx" or for a root path, so those are rejected instead of being written to
            // the working directory.
            if (string.IsNullOrEmpty(dir))
            {
                throw new InvalidOperationException(string.Format(CommonResources.Error_GetDirectoryFailed, options.ExportLocation));
            }
            if (!Directory.Exists(dir))
            {
                // CreateDirectory also creates any missing parent folders in the path.
                Directory.CreateDirectory(dir);
            }

            // delete existing output
            if (File.Exists(options.ExportLocation))
            {
                // The old file is removed so the template copy starts clean; if Delete throws, for
                // example because the file is open elsewhere, the export stops before anything is
                // written.
                File.Delete(options.ExportLocation);
            }

            // write new output
            try
            {
                // The resource name is built from Utility's namespace, so the template must be
                // embedded under that namespace's Resources folder.
                Utility.WriteResourceToPath(typeof(Utility).Namespace + ".Resources.ExcelExportTemplate.xlsx", options.ExportLocation);
            }
            catch (Exception ex)
            {
                // Any failure while writing the template is wrapped with a localized message, and
                // the original error is kept as the inner exception.
                throw new Exception(MCResources.Warning_ExcelExport_WriteFailed, ex);
            }

            // write records
            using (ExcelPackage p = new ExcelPackage(new FileInfo(options.ExportLocation)))
            {
                // Files sheet
                ExcelWorksheet wsFiles = p.Workbook.Worksheets["Files"];
                // Each of the four sheets must exist in the template; a missing one throws, and
                // the copied template is left on disk unsaved.
                if (wsFiles == null)
                {
                    throw new InvalidDataException(MCResources.Warning_ExcelExport_FileSheetMissing);
                }

                // Checks sheet
                ExcelWorksheet wsChecks = p.Workbook.Worksheets["Checks"];
                if (wsChecks == null)
                {
                    throw new InvalidDataException(MCResources.Warning_ExcelExport_CheckSheetMissing);
                }

                // Element sheets
                ExcelWorksheet wsElementsRevit = p.Workbook.Worksheets["Elements_Revit"];
                if (wsElementsRevit == null)
                {
                    throw new InvalidDataException(MCResources.Warning_ExcelExport_ElementSheetMissing);
                }

                // Both element sheets report the same missing-sheet message.
                ExcelWorksheet wsElementsCad = p.Workbook.Worksheets["Elements_ACAD"];
                if (wsElementsCad == null)
                {
                    throw new InvalidDataException(MCResources.Warning_ExcelExport_ElementSheetMissing);
                }

                // True if any check in any file lists at least one ElementDataRevit, even when
                // lists are not being exported. One Revit item among a thousand CAD items still
                // selects Revit mode, and a run with no list items selects ACAD mode.
                var revitEnabled = report.FileResults.SelectMany(x => x.GetAllChecks()).Select(x => x.CheckResult).SelectMany(x => x.ListItems).OfType<ElementDataRevit>().Any();

                // trim for Revit-only
                if (revitEnabled)
                {
                    // The unused element sheet is removed and the remaining one is renamed, so the
                    // output always has a single sheet called "Elements".
                    p.Workbook.Worksheets.Delete(wsElementsCad);
                    wsElementsRevit.Name = "Elements";
                }
                // trim for ACAD-only
                else
                {
                    p.Workbook.Worksheets.Delete(wsElementsRevit);
                    wsElementsCad.Name = "Elements";

                    // ACAD columns needed for lists where there are no Revit records
                    wsFiles.Cells[1, 2].Value = "ACAD File";
                    // Only the header text changes here; in both modes these columns are filled
                    // from the same RevitFile property.
                    wsChecks.Cells[1, 1].Value = "ACAD File";
                }

                // use whichever worksheet got saved from above
                ExcelWorksheet wsElements = revitEnabled ? wsElementsRevit : wsElementsCad;

                // Row 1 holds the template headers, so data starts at row 2. These counters are
                // not reset per file.
                int rowFiles = 2;
                int rowChecks = 2;
                int rowElements = 2;

                foreach (FileReport fileReport in report.FileResults)
                {
                    // Files sheet
                    wsFiles.Cells[rowFiles, 1].Value = fileReport.DateDisplay;
                    wsFiles.Cells[rowFiles, 2].Value = fileReport.RevitFile;
                    wsFiles.Cells[rowFiles, 3].Value = fileReport.CheckSetFile;
                    // CheckSet may be null, and these three cells are then left empty.
                    wsFiles.Cells[rowFiles, 4].Value = fileReport.CheckSet?.Title;
                    wsFiles.Cells[rowFiles, 5].Value = fileReport.CheckSet?.Author;
                    wsFiles.Cells[rowFiles, 6].Value = fileReport.CheckSet?.Description;
                    wsFiles.Cells[rowFiles, 7].Value = fileReport.OverallResult.ToString();
                    // Rounded to a whole number and stored as text; 66.67 becomes "67", and
                    // because Math.Round rounds halves to even by default, 62.5 becomes "62".
                    wsFiles.Cells[rowFiles, 8].Value = Math.Round(fileReport.PassPercent, 0).ToString(CultureInfo.InvariantCulture);
                    // The counts are also written as strings, so Excel shows them as text cells
                    // and not as numbers.
                    wsFiles.Cells[rowFiles, 9].Value = fileReport.PassCount.ToString();
                    wsFiles.Cells[rowFiles, 10].Value = fileReport.FailCount.ToString();
                    wsFiles.Cells[rowFiles, 11].Value = fileReport.ReportCount.ToString();
                    wsFiles.Cells[rowFiles, 12].Value = fileReport.ErrorCount.ToString();
                    wsFiles.Cells[rowFiles, 13].Value = fileReport.NotRunCount.ToString();

                    // Checks sheet
                    foreach (Check check in fileReport.GetAllChecks())
                    {
                        // The file path is repeated on every check row, and the check Id links
                        // these rows to column 1 of the element sheet.
                        wsChecks.Cells[rowChecks, 1].Value = fileReport.RevitFile;
                        wsChecks.Cells[rowChecks, 2].Value = check.Id.ToString();
                        wsChecks.Cells[rowChecks, 3].Value = check.Name;
                        wsChecks.Cells[rowChecks, 4].Value = check.Description;
                        wsChecks.Cells[rowChecks, 5].Value = check.CheckResult.Result.ToString();
                        wsChecks.Cells[rowChecks, 6].Value = check.FailureMessage;
                        wsChecks.Cells[rowChecks, 7].Value = check.CheckResult.ResultCustomValue;
                        wsChecks.Cells[rowChecks, 8].Value = check.CheckResult.ErrorMessage;
                        wsChecks.Cells[rowChecks, 9].Value = Utility.GetTotalDisplay(check.CheckResult.ListItems);

                        // Element sheets
                        if (options.ExportLists && check.CheckResult.ShowList)
                        {
                            // Only items of the mode's element type are written; items of the
                            // other type are skipped by OfType.
                            if (revitEnabled)
                            {
                                // Items are written in the order GetSortedItems returns them.
                                foreach (ElementDataRevit item in check.CheckResult.GetSortedItems().OfType<ElementDataRevit>())
                                {
                                    wsElements.Cells[rowElements, 1].Value = check.Id.ToString();
                                    wsElements.Cells[rowElements, 2].Value = item.ID.ToString();
                                    wsElements.Cells[rowElements, 3].Value = item.CategoryName;
                                    wsElements.Cells[rowElements, 4].Value = item.FamilyName;
                                    wsElements.Cells[rowElements, 5].Value = item.TypeName;
                                    wsElements.Cells[rowElements, 6].Value = item.Name;
                                    wsElements.Cells[rowElements, 7].Value = item.Value;
                                    wsElements.Cells[rowElements, 8].Value = item.ItemsCount.ToString();
                                    wsElements.Cells[rowElements, 9].Value = fileReport.RevitFile;

                                    // The element row keeps counting across checks and files, so
                                    // each list continues directly below the previous one.
                                    rowElements++;
                                }
                            }
                            else
                            {
                                foreach (ElementDataCad item in check.CheckResult.GetSortedItems().OfType<ElementDataCad>())
                                {
                                    wsElements.Cells[rowElements, 1].Value = check.Id.ToString();
                                    wsElements.Cells[rowElements, 2].Value = item.FileName;
                                    wsElements.Cells[rowElements, 3].Value = item.FilePath;
                                    wsElements.Cells[rowElements, 4].Value = item.PropertySetName;
                                    wsElements.Cells[rowElements, 5].Value = item.PropertyName;
                                    wsElements.Cells[rowElements, 6].Value = item.PropertyValue;
                                    wsElements.Cells[rowElements, 7].Value = item.SoftwareObjectType;
                                    wsElements.Cells[rowElements, 8].Value = item.ObjectType;
                                    wsElements.Cells[rowElements, 9].Value = item.ObjectName;
                                    wsElements.Cells[rowElements, 10].Value = item.ObjectHandle;
                                    wsElements.Cells[rowElements, 11].Value = item.ItemsCount.ToString();
                                    wsElements.Cells[rowElements, 12].Value = fileReport.RevitFile;

                                    rowElements++;
                                }
                            }
                        }

                        // A check row is used even when the check writes no element rows.
                        rowChecks++;
                    }

                    // The next file's rows start right after the last row written for this file.
                    rowFiles++;
                }
                // Saved once after all files, as each save writes the whole workbook. A run with
                // no files saves the trimmed template with headers only.
                p.Save();
            }
        }
    }
}
