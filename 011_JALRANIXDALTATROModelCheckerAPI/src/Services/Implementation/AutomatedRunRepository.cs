/*
 * Reads automated model-check run definitions from XML files in one folder, and disposes of a run
 * file once it has been processed. GetAutomatedRuns lists the folder's top-level *.xml files and
 * hands each one to ParseAutomatedRun. That method reads the root's Cleanup attribute, then its
 * Model children through GetModel, and each model's CheckSet children through ParseCheckSet.
 * Invalid files, models and check sets are logged and skipped rather than failing the whole read.
 * CleanUpRun later deletes, renames or moves a run file according to the option parsed from it.
 * The logger and folder are fixed at construction and shared by every method.
 */
using System.IO;
using System.Xml;
using System.Linq;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation
{
    public class AutomatedRunRepository : IAutomatedRunRepository
    {
        /// <summary>
        /// Both arguments are required, but the folder is not checked for existence here, so a
        /// missing folder only shows up when runs are read.
        /// </summary>
        public AutomatedRunRepository(IAutomatedRunLogger logger, string runFolder)
        {
            _log = logger
                   ?? throw new System.ArgumentNullException(nameof(logger));
            _runFolder = runFolder
                         ?? throw new System.ArgumentNullException(nameof(runFolder));
        }

        /// <summary>
        /// The returned sequence is lazy: parsing and its logging happen only as the caller
        /// enumerates. Each new enumeration reads the folder and parses every file again.
        /// </summary>
        public System.Collections.Generic.IEnumerable<AutomatedRun>
            GetAutomatedRuns()
        {
            _log.LogLine($"Getting run data from folder: {_runFolder}");
            // A missing folder yields an empty list instead of letting Directory.GetFiles throw.
            if (!Directory.Exists(_runFolder))
            {
                return
                    new System.Collections.Generic
                        .List<AutomatedRun>();
            }
            // Files already handled by CleanUpRun drop out of this search. Renamed files no longer
            // end in .xml, and moved files sit in a Complete subfolder, which TopDirectoryOnly
            // excludes.
            return
                Directory
                    .GetFiles(_runFolder, "*.xml", SearchOption.TopDirectoryOnly)
                    .Select(ParseAutomatedRun)
                    .Where(run => run != null);
        }

        /// <summary>
        /// Each option catches and logs its own exception and never rethrows, so a caller cannot
        /// tell whether the file was actually disposed of.
        /// </summary>
        public void CleanUpRun(string runLocation,
                               AutomatedRunCleanupOptions cleanupOption)
        {
            _log.LogLine($"Doing clean up with option: {cleanupOption}");
            switch (cleanupOption)
            {
                case AutomatedRunCleanupOptions.Delete:
                    try
                    {
                        File.Delete(runLocation);
                    }
                    catch (System.Exception e)
                    {
                        _log.LogLine($"Error deleting file: {e}");
                    }
                    break;
                case AutomatedRunCleanupOptions.Rename:
                    try
                    {
                        // For example, C:\runs\a.xml becomes C:\runs\a.complete. If that target
                        // already exists, File.Move throws and the original file stays where it
                        // is, with only a log line recording the failure.
                        var newPath =
                            Path.ChangeExtension(runLocation, "complete");
                        File.Move(runLocation, newPath);
                    }
                    catch (System.Exception e)
                    {
                        _log.LogLine($"Error renaming file: {e}");
                    }
                    break;
                case AutomatedRunCleanupOptions.Move:
                    try
                    {
                        var runFileName =
                            Path.GetFileName(runLocation);
                        // The Complete folder is created beside the run file. GetDirectoryName
                        // returns null for a root path, and the resulting exception is caught and
                        // logged below.
                        var newDir =
                            Path.Combine(
                                Path.GetDirectoryName(runLocation)
                                ?? throw new System.InvalidOperationException(),
                                "Complete"
                            );
                        if (!Directory.Exists(newDir))
                        {
                            Directory.CreateDirectory(newDir);
                        }

                        // For example, C:\runs\a.xml moves to C:\runs\Complete\a.xml. A same-named
                        // file already in Complete makes the move fail, and the failure is logged.
                        var newPath = Path.Combine(newDir, runFileName);
                        File.Move(runLocation, newPath);
                    }
                    catch (System.Exception e)
                    {
                        _log.LogLine($"Error moving file: {e}");
                    }

                    break;
                case AutomatedRunCleanupOptions.None:
                    break;
                // Only numeric values outside the enum's named members reach this branch, since
                // ParseAutomatedRun produces just the four named options.
                default:
                    _log.LogLine(
                        $"Invalid cleanup type passed ({cleanupOption}).  Valid values are: {string.Join(", ", System.Enum.GetNames(typeof(AutomatedRunCleanupOptions)))}");
                    break;
            }
        }


        /// <summary>
        /// Returns null for an unloadable document, a missing or unknown Cleanup value, or any
        /// exception thrown while parsing. A run with no valid Model children is still returned,
        /// with an empty model list.
        /// </summary>
        private AutomatedRun ParseAutomatedRun(string filePath)
        {
            if (filePath == null)
            {
                throw new System.ArgumentNullException(nameof(filePath));
            }
            _log.LogLine($"Parsing file: {filePath}");
            try
            {
                var doc = new XmlDocument();
                doc.Load(filePath);
                // The document's last child node is treated as the root, so the element carrying
                // Cleanup must be the final node in the file.
                var rootNode = doc.LastChild ?? throw new System.IO.InvalidDataException("Root node was not found");
                var cleanupType = TryGetAttributeValue(rootNode, "Cleanup");
                if (string.IsNullOrWhiteSpace(cleanupType))
                {
                    _log.LogLine("Cleanup attribute was not set, file is not valid");
                    return null;
                }
                AutomatedRunCleanupOptions cleanupOption;
                // Matching is case-insensitive through ToLower, so "Move" and "MOVE" both map to
                // the Move option.
                switch (cleanupType.ToLower())
                {
                    case "delete":
                        cleanupOption = AutomatedRunCleanupOptions.Delete;
                        break;
                    case "none":
                        cleanupOption = AutomatedRunCleanupOptions.None;
                        break;
                    case "rename":
                        cleanupOption = AutomatedRunCleanupOptions.Rename;
                        break;
                    case "move":
                        cleanupOption = AutomatedRunCleanupOptions.Move;
                        break;
                    default:
                        _log.LogLine(
                            $"Cleanup attribute was set to an invalid value, file is not valid.  Valid values for this attribute are: {string.Join(", ", System.Enum.GetNames(typeof(AutomatedRunCleanupOptions)))}");
                        return null;
                }

                var run = new AutomatedRun(filePath, cleanupOption);

                // Only direct children named exactly "Model" are read, and other nodes such as
                // comments or whitespace are skipped. A model that GetModel rejects is dropped
                // without invalidating the run.
                foreach (XmlNode modelNode in rootNode.ChildNodes)
                {
                    if (modelNode.Name != "Model")
                    {
                        continue;
                    }

                    var model = GetModel(modelNode);
                    if (model != null)
                    {
                        run.Models.Add(model);
                    }
                }


                return run;
            }
            catch (System.Exception e)
            {
                _log.LogLine($"Error parsing file: {e}");
                return null;
            }
        }


        /// <summary>
        /// Returns null when the node has no attribute collection, as with text or comment nodes,
        /// or when it lacks the named attribute. Attribute names match case-sensitively.
        /// </summary>
        private string? TryGetAttributeValue(XmlNode node, 
                                             [System.ComponentModel.Localizable(false)]
                                             string attributeName )
        {
            if (node == null)
            {
                throw new System.ArgumentNullException(nameof(node));
            }

            if (attributeName == null)
            {
                throw new System.ArgumentNullException(nameof(attributeName));
            }

            return node.Attributes?[attributeName]?.Value;
        }

        /// <summary>
        /// Returns null when the Path attribute is missing or blank. Otherwise it collects the
        /// node's CheckSet children in document order.
        /// </summary>
        private AutomatedRunModel? GetModel(XmlNode node)
        {
            if (node == null)
            {
                throw new System.ArgumentNullException(nameof(node));
            }
            var modelPath =
                TryGetAttributeValue(node, "Path");
            
            if (string.IsNullOrWhiteSpace(modelPath))
            {
                _log.LogLine("Model path was not set, model is invalid and will be skipped");
                return null;
            }
            _log.LogLine($"Parsing model at path: {modelPath}");

            var model = new AutomatedRunModel(modelPath);


            foreach (XmlNode checkSetNode in node.ChildNodes)
            {
                if (checkSetNode.Name != "CheckSet")
                {
                    continue;
                }
                var checkSet = ParseCheckSet(checkSetNode);
                if (checkSet != null)
                {
                    model.CheckSets.Add(checkSet);
                }
            }

            // When no usable CheckSet child exists, a "*Attached*" check set with no export
            // settings given here is added, so every returned model has at least one check set.
            if (!model.CheckSets.Any())
            {
                _log.LogLine("Model has no check sets adding attached check set as default with no exports");
                model.CheckSets.Add(new AutomatedRunCheckSet("*Attached*"));
            }

            return model;
        }

        /// <summary>
        /// The ExportHtml, ExportExcel and CheckLinks flags are parsed the same way. A blank value
        /// or one found in neither Constants list falls back to false with a log line; otherwise
        /// the flag is true only when the lowercased value is in Constants.TrueValues. Returns null
        /// only when Path is blank.
        /// </summary>
        private AutomatedRunCheckSet? ParseCheckSet(XmlNode node)
        {
            if (node == null)
            {
                throw new System.ArgumentNullException(nameof(node));
            }
            var checkSetPath =
                TryGetAttributeValue(node, "Path");
            
            if (string.IsNullOrWhiteSpace(checkSetPath))
            {
                _log.LogLine("CheckSet path was not set, CheckSet is invalid and will be skipped");
                return null;
            }
            _log.LogLine($"Parsing CheckSet at path: {checkSetPath}");

            var exportHtml = false;
            var exportHtmlRaw = TryGetAttributeValue(node, "ExportHtml");
            if (string.IsNullOrWhiteSpace(exportHtmlRaw))
            {
                _log.LogLine("ExportHtml attribute is not set, HTML will not be exported.");
            }
            else if (!Constants.TrueValues.Contains(exportHtmlRaw.ToLower())
                     && !Constants.FalseValues.Contains(exportHtmlRaw.ToLower()))
            {
                _log.LogLine($"ExportHtml attribute is set to an unsupported value, HTML will not be exported.  Valid values are (case insensitive): {System.String.Join(", ", Constants.TrueValues.Concat(Constants.FalseValues))}");
            }
            else
            {
                exportHtml = Constants.TrueValues.Contains(exportHtmlRaw.ToLower());
                _log.LogLine($"ExportHtml set to {exportHtml}");
            }

            var exportExcel = false;
            var exportExcelRaw = TryGetAttributeValue(node, "ExportExcel");
            if (string.IsNullOrWhiteSpace(exportExcelRaw))
            {
                _log.LogLine("ExportExcel attribute is not set, Excel will not be exported.");
            }
            else if (!Constants.TrueValues.Contains(exportExcelRaw.ToLower())
                     && !Constants.FalseValues.Contains(exportExcelRaw.ToLower()))
            {
                _log.LogLine($"ExportExcel attribute is set to an unsupported value, Excel will not be exported.  Valid values are (case insensitive): {System.String.Join(", ", Constants.TrueValues.Concat(Constants.FalseValues))}");
            }
            else
            {
                exportExcel = Constants.TrueValues.Contains(exportExcelRaw.ToLower());
                _log.LogLine($"ExportExcel set to {exportExcel}");
            }

            var htmlFolder = TryGetAttributeValue(node, "HtmlFolder");
            var excelPath =
                TryGetAttributeValue(node, "ExcelPath");
            // An export flag is cleared when its destination is blank. For example,
            // ExportHtml="yes" with no HtmlFolder yields ExportHtml false, assuming "yes" is in
            // TrueValues, while the blank folder value is still copied into the result.
            if (exportHtml && string.IsNullOrWhiteSpace(htmlFolder))
            {
                _log.LogLine("Html export is active but path is not set, Html will not be exported");
                exportHtml = false;
            }

            if (exportExcel && string.IsNullOrWhiteSpace(excelPath))
            {
                _log.LogLine("Excel export is active but path is not set, Excel will not be exported");
                exportExcel = false;
            }
            
            // CheckLinks needs no destination, so it is validated on its own after the export
            // paths.
            var checkLinks = false;
            var checkLinksRaw = TryGetAttributeValue(node, "CheckLinks");
            if (string.IsNullOrWhiteSpace(checkLinksRaw))
            {
                _log.LogLine("CheckLinks attribute is not set, links will not be checked.");
            }
            else if (!Constants.TrueValues.Contains(checkLinksRaw.ToLower())
                     && !Constants.FalseValues.Contains(checkLinksRaw.ToLower()))
            {
                _log.LogLine($"CheckLinks attribute is set to an unsupported value, links will not be checked.  Valid values are (case insensitive): {System.String.Join(", ", Constants.TrueValues.Concat(Constants.FalseValues))}");
            }
            else
            {
                checkLinks = Constants.TrueValues.Contains(checkLinksRaw.ToLower());
                _log.LogLine($"CheckLinks set to {checkLinks}");
            }
            // The paths are passed on as given, checked only for blankness and not for existence.
            return new AutomatedRunCheckSet(checkSetPath)
            {
                ExportExcel = exportExcel,
                ExportHtml = exportHtml,
                ExcelExportPath = excelPath,
                HtmlExportFolder = htmlFolder,
                CheckLinks = checkLinks
            };
        }

        /// <summary>
        /// This is the folder scanned by GetAutomatedRuns. CleanUpRun works on whatever path it
        /// receives and does not read this field.
        /// </summary>
        private readonly string _runFolder;
        private readonly IAutomatedRunLogger _log;
    }
}
