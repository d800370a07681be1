/*
 * Implements the general model checks for one Revit document. Each public method receives a Check,
 * sets its ResultCondition to say how the result is shown, and fills ck.CheckResult with list
 * items, a custom value, counts or display flags. Every method catches its own exceptions and
 * stores them as the check's ErrorMessage through a localized format string, so a failing check
 * leaves an error on its result instead of stopping the caller. The file-size check uses
 * IRevitIniService to find the local collaboration cache. The family-size check opens, saves and
 * measures each family while a FailuresProcessing handler deletes warnings and rolls back on
 * errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using static JALRANIX.DALTATRO.ModelChecker.API.SharedData;
using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    public class GeneralChecks : IGeneralChecks
    {
        private readonly Document _doc;
        private readonly IRevitIniService _revitIniService;

        public GeneralChecks(Document doc, IRevitIniService revitIniService)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
            _revitIniService = revitIniService ?? throw new ArgumentNullException(nameof(revitIniService));
        }

        /// <summary>
        /// Resolves a path to the model on disk and reports its size in MB as a string; if no file
        /// is found, the localized not-found text is used instead.
        /// </summary>
        public void FileSize(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountOnly;

                var analysisPath = _doc.PathName;
                Log.AddLine("Document path is " + analysisPath);

                // GetFullPathRoot returns the text before the first ":/" or ":\", so a desktop
                // path such as C:\Models\a.rvt yields "C" and is not treated as a cloud model.
                if (GetFullPathRoot(_doc.PathName).Contains("360") ||
                    GetFullPathRoot(_doc.PathName).Contains("Autodesk"))
                {
                    Log.AddLine("Document is 360, attempt to get local cache");
                    // Cloud models are looked up in the collaboration cache folder by central GUID
                    // file name, searching all subfolders and skipping copies whose parent folder
                    // is named CentralCache; with no match the path becomes null.
                    analysisPath = Directory.GetFiles(_revitIniService.GetCollaborationCachePath(),
                        _doc.WorksharingCentralGUID + ".rvt",
                        SearchOption.AllDirectories).FirstOrDefault(x => new FileInfo(x).Directory?.Name != "CentralCache");
                }

                Log.AddLine("Analysis path after 360 check: " + analysisPath);
                // Only a path that is not rooted, including a null one from the cache lookup,
                // falls back to the working directory; a rooted path that does not exist goes
                // straight to the not-found result.
                if (!File.Exists(analysisPath) && !Path.IsPathRooted(analysisPath))
                {
                    Log.AddLine("File does not exist, checking for rvt in working directory");
                    var rvtFiles = Directory.GetFiles(Environment.CurrentDirectory, "*.rvt", SearchOption.TopDirectoryOnly);
                    Log.AddLine($"Found {rvtFiles.Length} files in working directory: {string.Join(", ", rvtFiles)}");
                    var match = Utility.GetMatchingFile(_doc.PathName, rvtFiles);

                    if (match == null)
                    {
                        Log.AddLine("No matching file found");
                    }
                    else
                    {
                        Log.AddLine("Found matching file at " + match);
                        analysisPath = match;
                    }
                }

                Log.AddLine("Final analysis path: " + analysisPath);
                if (File.Exists(analysisPath))
                {
                    // File.Exists returned true, so the path cannot be null here and the guard
                    // never throws.
                    var nfo = new FileInfo(analysisPath ?? throw new InvalidOperationException("Analysis path was null"));
                    // Bytes are divided by 1048576 (1024 * 1024) and rounded to two places, so
                    // 1,572,864 bytes gives "1.5 MB".
                    var roundedSize = Math.Round(((decimal)nfo.Length / 1048576), 2) + " MB";
                    ck.CheckResult.ResultCustomValue = roundedSize;
                }
                else
                {
                    Log.AddLine("File does not exist, use not found result");
                    ck.CheckResult.ResultCustomValue = MCResources.DefaultText_FileResultFileNotFound;
                }
            }
            catch (Exception ex)
            {
                Log.AddLine($"Exception in file size: {ex}");
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FileSizeFailed, ex);
            }
        }

        /// <summary>
        /// Reports only the number of elements returned by GetUnusedElements, as one summary item
        /// rather than a list.
        /// </summary>
        public void Purge(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountOnly;
                var unusedItems = _doc.GetUnusedElements(new HashSet<ElementId>()).ToList();
                // The summary row uses the invalid element id and AllowShow false because it
                // stands for many elements rather than one; the same pattern is used for the other
                // combined and per-group rows below.
                ck.CheckResult.ListItems.Add(new ElementDataRevit()
                {
                    Name = @"Combined Items",
                    ID = ElementId.InvalidElementId.GetIdNumericValue(),
                    AllowShow = false,
                    ItemsCount = unusedItems.Count(),
                });
            }
            catch (Exception e)
            {
                Log.AddLine($"Exception in purge: {e}");
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_PurgeCheckFailed, e);
            }
        }

        public void Warnings(Check ck)
        {
            try
            {
                // A missing or wrongly typed PrebuiltOptions throws here, and the catch below
                // turns it into the check's error message, naming the actual options type or
                // "null".
                if (ck.PrebuiltOptions is not OptionsWarnings options)
                {
                    throw new InvalidOperationException(
                        $"Could not run {nameof(Warnings)}, options was not properly set. ({(ck.PrebuiltOptions == null ? "null" : ck.PrebuiltOptions.GetType().ToString())})");
                }

                // ShowList chooses between one list item per warning, named by its description
                // text, and a single combined item holding the count.
                ck.ResultCondition = options.ShowList ? ResultConditions.CountAndList : ResultConditions.CountOnly;
                var foundWarnings = _doc.GetWarnings();
                if (options.ShowList)
                {
                    foreach (var warning in foundWarnings)
                    {
                        var item = new ElementDataRevit()
                        {
                            Name = warning.GetDescriptionText(),
                            ID = ElementId.InvalidElementId.GetIdNumericValue(),
                            AllowShow = false,
                        };

                        ck.CheckResult.ListItems.Add(item);
                    }
                }
                else
                {
                    ck.CheckResult.ListItems.Add(new ElementDataRevit()
                    {
                        Name = @"Combined Items",
                        ID = ElementId.InvalidElementId.GetIdNumericValue(),
                        AllowShow = false,
                        ItemsCount = foundWarnings.Count,
                    });
                }
            }
            catch (Exception ex)
            {
                Log.AddLine($"Exception in warnings: {ex}");
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_WarningCheckFailed, ex);
            }
        }

        /// <summary>
        /// Checks the model's file name, without its extension, against options.FileNamePattern;
        /// one blank list item is added only when the name fails, so an empty list means it
        /// complied.
        /// </summary>
        public void FileName(Check ck)
        {
            try
            {
                if (ck.PrebuiltOptions is not OptionsFileName options)
                {
                    throw new InvalidOperationException(
                        $"Could not run {nameof(FileName)}, options was not properly set. ({(ck.PrebuiltOptions == null ? "null" : ck.PrebuiltOptions.GetType().ToString())})");
                }

                ck.ResultCondition = ResultConditions.Compliance;
                var fileName = Path.GetFileNameWithoutExtension(_doc.PathName);

                if (fileName == null)
                    throw new InvalidOperationException("Failed to get file name from path " + _doc.PathName);

                // Replace removes every "_detached" in the name, not only the final one; for
                // example, "Tower_detached" becomes "Tower" before matching.
                if (fileName.EndsWith("_detached"))
                {
                    fileName = fileName.Replace("_detached", string.Empty);
                }

                // Regex.IsMatch succeeds on a match anywhere in the name unless the pattern is
                // anchored, so the pattern "A-" passes both "A-101" and "XA-101", while "^A-"
                // passes only the first.
                if (string.IsNullOrEmpty(fileName) || !Regex.IsMatch(fileName, options.FileNamePattern))
                {
                    ck.CheckResult.ListItems.Add(new ElementDataRevit());
                }
            }
            catch (Exception ex)
            {
                Log.AddLine($"Exception in file name: {ex}");
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FileNameCheckFailed, ex);
            }
        }

        /// <summary>
        /// Lists each phase with the number of non-type, view-independent elements created in it
        /// (phase status New), running one collector per phase.
        /// </summary>
        public void PhaseElements(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountAndList;
                foreach (var phase in new FilteredElementCollector(_doc).OfClass(typeof(Phase)).Cast<Phase>())
                {
                    var filter = new ElementPhaseStatusFilter(phase.Id, ElementOnPhaseStatus.New);
                    var count = new FilteredElementCollector(_doc).WhereElementIsNotElementType()
                        .WhereElementIsViewIndependent().WherePasses(filter).Count();
                    ck.CheckResult.ListItems.Add(new ElementDataRevit()
                    {
                        Name = phase.Name,
                        ID = ElementId.InvalidElementId.GetIdNumericValue(),
                        ItemsCount = count,
                        AllowShow = false,
                    });
                }

                ck.CheckResult.ShowCountColumn = true;
            }
            catch (Exception ex)
            {
                Log.AddLine($"Exception in phase elements: {ex}");
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_PhaseElementsFailed, ex);
            }
        }

        /// <summary>
        /// Groups every element type by its keynote text and lists each keynote with how many types
        /// use it; types with no keynote are left out.
        /// </summary>
        public void Keynotes(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountAndList;
                var types = new FilteredElementCollector(_doc).WhereElementIsElementType().ToElements();
                foreach (var keynote in types.GroupBy(GetKeynoteValue).Where(x => !string.IsNullOrEmpty(x.Key)))
                {
                    ck.CheckResult.ListItems.Add(new ElementDataRevit()
                    {
                        Name = keynote.Key,
                        ID = ElementId.InvalidElementId.GetIdNumericValue(),
                        ItemsCount = keynote.Count(),
                        AllowShow = false,
                    });
                }

                ck.CheckResult.ShowCountColumn = true;
            }
            catch (Exception e)
            {
                Log.AddLine($"Exception in keynotes: {e}");
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_KeynotesFailed, e);
            }
        }

        /// <summary>
        /// Joins the application's version name and build with a space.
        /// </summary>
        public void RevitVersion(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountOnly;
                ck.CheckResult.ResultCustomValue = _doc.Application.VersionName + ' ' + _doc.Application.VersionBuild;
            }
            catch (Exception e)
            {
                Log.AddLine($"Exception in Revit version: {e}");
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_RevitVersionFailed, e);
            }
        }

        /// <summary>
        /// Reports the shared parameter file path set on the Revit application, so it is the same
        /// for every document checked in that session.
        /// </summary>
        public void SharedParametersFile(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountOnly;
                ck.CheckResult.ResultCustomValue = _doc.Application.SharedParametersFilename;
            }
            catch (Exception e)
            {
                Log.AddLine($"Exception in shared parameters file: {e}");
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_SharedParametersFailed, e);
            }
        }

        /// <summary>
        /// Measures each editable family by saving it to disk and lists them largest first, with
        /// the sum of all measured sizes as the custom value.
        /// </summary>
        public void TenLargestFamilies(Check ck)
        {
            try
            {
                double totalKB = 0;
                ck.ResultCondition = ResultConditions.CountAndList;
                var families = new Dictionary<Family, double>();
                foreach (var fam in new FilteredElementCollector(_doc).OfClass(typeof(Family)).Cast<Family>().Where(x => x.IsEditable))
                {
                    // A failure on one family is appended to ErrorMessage and that family is left
                    // out, so the rest are still measured and listed.
                    try
                    {
                        families.Add(fam, GetFileSizeInKb(fam));
                    }
                    catch (Exception e)
                    {
                        Log.AddLine($"Exception in ten largest families internal: {e}");
                        ck.CheckResult.ErrorMessage += string.Format(MCResources.Warning_ErrorGettingFamilySize, fam.Name,
                            e.Message);
                    }
                }

                // Each size is rounded to two places and formatted with "#,##0.##", so 1234.567 KB
                // shows as "1,234.57 KB" under a culture with comma grouping such as en-US.
                foreach (var fam in families.OrderByDescending(x => x.Value))
                {
                    var resultItem = new ElementDataRevit()
                    {
                        Name = fam.Key.GetElementDisplayName(),
                        ID = fam.Key.Id.GetIdNumericValue(),
                        AllowShow = false,
                        Value = Math.Round(fam.Value, 2).ToString("#,##0.##") + " KB",
                    };

                    totalKB += fam.Value;
                    ck.CheckResult.ListItems.Add(resultItem);
                }

                ck.CheckResult.NonCountedItemsListMode = ListMode.ShowList;
                ck.CheckResult.ShowValues = true;
                ck.CheckResult.ValueSorting = ListSortDirection.Descending;
                // The total sums the unrounded sizes and is formatted the same way as each
                // family's value.
                ck.CheckResult.ResultCustomValue = Math.Round(totalKB, 2).ToString("#,##0.##") + " KB";
            }
            catch (Exception e)
            {
                Log.AddLine($"Exception in ten largest families: {e}");
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_GetFamilySizesFailed, e);
            }
        }

        /// <summary>
        /// Takes the keynote parameter first and falls back to the model key text parameter when
        /// the element lacks it; it returns null when neither exists, and Keynotes filters such
        /// keys out.
        /// </summary>
        private string GetKeynoteValue(Element e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            var param = e.get_Parameter(BuiltInParameter.KEYNOTE_PARAM) ?? e.get_Parameter(BuiltInParameter.ALL_MODEL_KEY_TEXT);

            return param?.AsString();
        }

        /// <summary>
        /// Opens the family as its own document, saves it to the temp folder and returns the saved
        /// file's length in KB (bytes / 1024, so 2,560 bytes gives 2.5).
        /// </summary>
        private double GetFileSizeInKb(Family f)
        {
            if (f == null) throw new ArgumentNullException(nameof(f));

            // The handler stays attached only while the family is opened and saved, so its dialogs
            // do not stop the run; it is removed even when an exception is thrown.
            f.Document.Application.FailuresProcessing += Application_FailuresProcessing;
            Document famDoc = null;
            try
            {

            // Sometimes the attempt to load the full Family into memory fails for obscure reasons, so we will attempt to seperate
            // the non-critical process of getting the familys file size. The more complex alternative is to check the full 
            // family symbols family for missing types and assigning a temporary instance to them with a default type.

            famDoc = f.Document.EditFamily(f);
            // The file-time suffix gives each save a distinct temp name, so repeated measurements
            // of the same family do not collide.
            var tempPath = Path.Combine(Path.GetTempPath(), f.Name + DateTime.Now.ToFileTime().ToString() + ".rfa");
            famDoc.SaveAs(ModelPathUtils.ConvertUserVisiblePathToModelPath(tempPath),
                new SaveAsOptions() { OverwriteExistingFile = true });

            var nfo = new FileInfo(tempPath);
            var size = nfo.Length / 1024.0;
            famDoc.Close(false);
            // Clearing famDoc after the close keeps the finally block from closing it a second
            // time.
            famDoc = null;
            File.Delete(tempPath);

            return size;
            }
            finally
            {
                if (famDoc != null)
                    famDoc.Close(false);
                f.Document.Application.FailuresProcessing -= Application_FailuresProcessing;
            }
        }

        /// <summary>
        /// Handles failures raised while a family is opened or saved: warnings are deleted, and any
        /// error or document corruption sets ClearAfterRollback on the handling options.
        /// </summary>
        private void Application_FailuresProcessing(object sender, FailuresProcessingEventArgs e)
        {
            foreach (var m in e.GetFailuresAccessor().GetFailureMessages())
            {
                switch (m.GetSeverity())
                {
                    case FailureSeverity.Warning:
                        e.GetFailuresAccessor().DeleteWarning(m);
                        break;

                    case FailureSeverity.Error:
                    case FailureSeverity.DocumentCorruption:
                        var options = e.GetFailuresAccessor().GetFailureHandlingOptions().SetClearAfterRollback(true);
                        e.GetFailuresAccessor().SetFailureHandlingOptions(options);
                        break;

                    case FailureSeverity.None:
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Rollback is requested only when the handling options have ClearAfterRollback set,
            // which the loop does for errors; with warnings alone the processing result is left
            // unchanged.
            if (e.GetFailuresAccessor().GetFailureHandlingOptions().GetClearAfterRollback())
            {
                e.SetProcessingResult(FailureProcessingResult.ProceedWithRollBack);
            }
        }

        /// <summary>
        /// Returns the text before the first ":/" (checked first) or ":\"; a path with neither,
        /// such as the UNC path \\server\share\a.rvt, returns an empty string.
        /// </summary>
        private string GetFullPathRoot(string docPath)
        {
            if (docPath == null)
                throw new ArgumentNullException(nameof(docPath));

            if (docPath.Contains(":/")) // 360
                return docPath.Split(new[] { @":/" }, StringSplitOptions.RemoveEmptyEntries)[0];
            if (docPath.Contains(":\\")) //desktop
                return docPath.Split(new[] { @":\" }, StringSplitOptions.RemoveEmptyEntries)[0];

            return string.Empty;
        }
    }
}
