using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using JALRANIX.DALTATRO.COBie.API;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.COBie.API.Exceptions;
using JALRANIX.DALTATRO.COBie.API.Extensions;
using JALRANIX.DALTATRO.COBie.API.Localization;
using JALRANIX.DALTATRO.COBie.Core.Export;
using JALRANIX.DALTATRO.COBie.Revit.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.COBie.API.Services;
using JALRANIX.DALTATRO.COBie.API.Services.Implementation;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.COBie.Revit.Zone_Manager;
using JALRANIX.DALTATRO.Common.API;
using DALTATRO.Common.RevitAPI;
using MEPSystemType = Autodesk.Revit.DB.MEPSystemType;

namespace JALRANIX.DALTATRO.COBie.Revit.Shell
{
    /// <summary>The main command class.</summary>
    [Transaction(TransactionMode.ReadOnly)]
    public class CmdCreateSpreadsheet : IExternalCommand
    {
        #region Fields
        /// <summary>
        /// Mapping Revit categories to IFC entity classes from the shared file
        /// </summary>
        private static Dictionary<BuiltInCategory, string> _ifcClassMap;

        /// <summary>
        /// Revit document used for processing
        /// </summary>
        private Document _revitDoc;
        /// <summary>
        /// Extra components to include in export (generated system components when including all families)
        /// </summary>
        private readonly List<Element> _extraComponents = new List<Element>();
        /// <summary>
        /// Extra types to include in export (generated type when including all families)
        /// </summary>
        private readonly List<Element> _extraTypes = new List<Element>();
        /// <summary>
        /// Sheet model for the attribute sheet
        /// </summary>
        private SheetModel _attributeSheet;
        /// <summary>
        /// Sheet model for the coordinate sheet
        /// </summary>
        private SheetModel _coordinateSheet;
        /// <summary>
        /// Progress dialog
        /// </summary>
        private Dlg_Progress _prog;
        /// <summary>
        /// This is a list of which sheets have actual exported data.
        /// </summary>
        private static readonly List<CobieSheets> _sheetsWithExportedData = new List<CobieSheets>();
        /// <summary>
        /// Info about the Revit version and build
        /// </summary>
        private string _revitInfo = string.Empty;

        /// <summary>
        /// Represents the progress percentage if it took one unit of time to gather data
        /// </summary>
        private const double _progPctGathering = 20;
        /// <summary>
        /// Represents the progress percentage if it took one unit of time to export data
        /// </summary>
        private const double _progPctExporting = 80;
        /// <summary>
        /// Module code used in log entries
        /// </summary>
        private const string _modCode = "DE";
        #endregion

        #region Revit Events
        /// <summary>
        /// Executes this command
        /// </summary>
        /// <param name="commandData">Command Data</param>
        /// <param name="message">Message returned to user</param>
        /// <param name="elements">Revit Elements</param>
        /// <returns>The result of this command</returns>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (!SharedRevit.ValidateDocument(commandData.Application.ActiveUIDocument.Document)) return Result.Failed;
            
            var fPath = commandData.Application.ActiveUIDocument.Document.PathName;
            // With an unsaved document (empty path), the default output path stays empty.
            // Otherwise it is "<model name>_COBie Export.xlsx" next to the model.
            var dirPath = string.IsNullOrEmpty(fPath) ? string.Empty : Path.Combine(Path.GetDirectoryName(fPath) ?? throw new InvalidOperationException(string.Format(CommonResources.Error_GetDirectoryFailed, fPath)), Path.GetFileNameWithoutExtension(fPath) + "_COBie Export.xlsx");
            var settings = new ExportSettings
            {
                FilePath = dirPath
            };
            //Collects existing documents                                     //RVTLinks aren't initialized when the document is initialized
            var links = new FilteredElementCollector(commandData.Application.ActiveUIDocument.Document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>().Select(x => x.GetLinkDocument()).Where(x => x != null).GroupBy(x => x.PathName).Select(x => x.First()).ToList();
            foreach (var doc in links)
            {
                var hasCobieData = XSManager.DoesDocumentHaveFieldData(doc, "6f6a9a2a-414a-4973-9307-96b37b79878d", "COBieDataStore");
                // Links start checked only when they carry COBie data, and the user can change
                // this in the dialog.
                settings.Links.Add(new LinkSettings { FilePath = doc.PathName, HasCobieData = hasCobieData, IsChecked = hasCobieData });
            }
            var win = new Wnd_Export(settings);
            // The main Revit window owns the dialog, so it stays in front of Revit.
            new System.Windows.Interop.WindowInteropHelper(win).Owner = commandData.Application.MainWindowHandle;
            // Show the dialog and exit if the user clicks cancel
            if (!win.ShowDialog().GetValueOrDefault())
            {
                return Result.Cancelled;
            }

            SharedData.Log.AddLine("Starting Export", _modCode);
   
            //Bring up the progress dialog box
            _prog = new Dlg_Progress(string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_CE_Short));
            new System.Windows.Interop.WindowInteropHelper(_prog).Owner = commandData.Application.MainWindowHandle;
            _prog.Show();
            _prog.UpdateProgress(0.0, CobieResources.ProgressSteps_GatheringData);

            //Allocate the progress % that will be dedicated to gathering data versus exporting.
            //First add 1 for each table (multiplied by each link) being processed here then 1 for each element in each table.
            //Then allocate the progress differences between gathering and exporting
            var stepProgress = _progPctGathering / ((settings.IndependentlyExportableSheets * (settings.Links.Count(x => x.IsChecked) + 1)));

            // Running total of gathering progress. It only grows by stepProgress per sheet and per
            // document, so it stays at or below 20 percent.
            var progSteps = 0.0;

            //Init General Settings
            var dirPathResourcesTemplate = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrWhiteSpace(dirPathResourcesTemplate))
                throw new InvalidOperationException("Failed to get executing directory");

            dirPathResourcesTemplate = Path.Combine(dirPathResourcesTemplate, "Resources");
            SharedData.Log.AddLine("Getting settings and parameter map", _modCode);

            _revitInfo = commandData.Application.Application.VersionName + ", Build: " + commandData.Application.Application.VersionBuild;
            SharedData.Log.AddLine("Revit Data: " + _revitInfo, _modCode);

            var currentSettings = UtilityRevit.GetDocumentRepository(commandData.Application.ActiveUIDocument.Document);
            

            //init template
            if (currentSettings.SettingsLoadedAsDefault)
            {
                var td = new TaskDialog(CobieResources.Warning_TemplateFailedTitle)
                {
                    MainInstruction = CobieResources.Warning_TemplateFailedPrimaryText,
                    MainContent = CobieResources.Warning_TemplateFailedDescription
                };
                td.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, CobieResources.Warning_TemplateFailed_ExportUS);
                td.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, CobieResources.Warning_TemplateFailed_ExportUK);
                td.AddCommandLink(TaskDialogCommandLinkId.CommandLink3, CobieResources.Warning_TemplateFailed_Cancel);

                var tResult = td.Show();
                // Closing the dialog without choosing falls through with only the Resources folder
                // as the template path.
                switch (tResult)
                {
                    case TaskDialogResult.CommandLink1:
                        //USA Template
                        dirPathResourcesTemplate = Path.Combine(dirPathResourcesTemplate, "COBie.Extension.Template.USA.xlsx");
                        break;
                    case TaskDialogResult.CommandLink2:
                        //UK Template
                        dirPathResourcesTemplate = Path.Combine(dirPathResourcesTemplate, "COBie.Extension.Template.UK.xlsx");
                        break;
                    case TaskDialogResult.CommandLink3:
                        _prog.Close();
                        return Result.Cancelled;    //Cancel button pressed
                }
            }
            else
            {
                // A stored setting picks the template without asking.
                dirPathResourcesTemplate = Path.Combine(dirPathResourcesTemplate, currentSettings.Settings.USTemplate ? "COBie.Extension.Template.USA.xlsx" : "COBie.Extension.Template.UK.xlsx");
            }

            
            
            //Create SheetModels
            var contactSheet = new SheetModel(CobieSheets.Contact) { Export = settings.ExportContact };
            var facSheet = new SheetModel(CobieSheets.Facility) { Export = settings.ExportFacility };
            var floorSheet = new SheetModel(CobieSheets.Floor) { Export = settings.ExportFloor };
            var spaceSheet = new SheetModel(CobieSheets.Space) { Export = settings.ExportSpace };
            var sysSheet = new SheetModel(CobieSheets.System) { Export = settings.ExportSystem };
            var typeSheet = new SheetModel(CobieSheets.Type) { Export = settings.ExportType };
            var compSheet = new SheetModel(CobieSheets.Component) { Export = settings.ExportComponent };
            var zoneSheet = new SheetModel(CobieSheets.Zone) { Export = settings.ExportZone };
            _attributeSheet = new SheetModel(CobieSheets.Attribute) { Export = settings.ExportAttribute };
            _coordinateSheet = new SheetModel(CobieSheets.Coordinate) { Export = settings.ExportCoordinate };

            //Create workbook model
            var wbModel = new ExportModel(settings, [contactSheet, facSheet, floorSheet, spaceSheet, sysSheet, typeSheet, compSheet, zoneSheet, _attributeSheet, _coordinateSheet]);

            //Create list of documents to export
            var docs = new List<Document> { commandData.Application.ActiveUIDocument.Document };
            //Add documents from links
            var linkPaths = settings.Links.Where(x => x.IsChecked).Select(x => x.FilePath).ToList();
            // Only loaded links that the user kept checked are exported, after the host document,
            // which is always first.
            docs.AddRange(links.Where(x => linkPaths.Contains(x.PathName)));

            //Validate and delegate population of spreadsheet sheet model structure
            var validation = new List<ValidationResult>();

            // This list is static, so it is emptied at the start of each run. Otherwise a previous
            // run's sheets would count as exported.
            _sheetsWithExportedData.Clear();


            var exportedContactIds = new List<string>();

            // For each document
            foreach (var cDoc in docs)
            {
                //Get data appropriate for this document if it is a link.
                var docSettings = UtilityRevit.GetDocumentRepository(cDoc);

                //Determine document name
                var fName = string.IsNullOrEmpty(cDoc.PathName) ? string.Empty : Path.GetFileNameWithoutExtension(cDoc.PathName);
                // A failure in one document is logged and added to message, and the loop goes on
                // to the next document. Any message makes the command end as Failed after export.
                try
                {
                    //Contacts (Goes First)
                    if (settings.ExportContact)
                    {
                        // Each sheet adds one gathering step before it runs, so the bar moves even
                        // if the sheet throws.
                        progSteps += stepProgress;
                        _prog.UpdateProgress(progSteps, fName + " - " + CobieResources.ProgressSteps_FillingContacts);
                        SharedData.Log.AddLine("Exporting Contacts", _modCode);

                        // Contacts whose export id was already written for an earlier document are
                        // dropped. A contact stored in both the host and a link then appears once.
                        var contacts = docSettings.Contacts.Contacts.Where(x => !exportedContactIds.Contains(x.GetContactExportId(currentSettings.Settings.IDType)))
                            .ToList();
                        if (contacts.Any())
                        {
                            CollectContacts(contactSheet, contacts, currentSettings.Settings.IDType, ref validation);
                            // All of this document's contact ids are recorded, including ones
                            // skipped above. That is harmless, because those ids are already in
                            // the list.
                            exportedContactIds.AddRange(docSettings.Contacts.Contacts.Select(x => x.GetContactExportId(currentSettings.Settings.IDType)));
                        }
                    }

                    //Facility (Single Instance) - Calls Building and Site IFC Classes
                    if (settings.ExportFacility)
                    {
                        progSteps += stepProgress;
                        _prog.UpdateProgress(progSteps, fName + " - " + CobieResources.ProgressSteps_FillingFacility);
                        SharedData.Log.AddLine("Exporting Facility", _modCode);

                        var error = CollectFacility(facSheet, cDoc, currentSettings.Settings, settings.ExportAttribute, docSettings.ParameterMap, ref validation);
                        if (error != null)
                        {
                            message += string.Format(CobieResources.Warning_Export_SheetError, fName, error, CobieResources.SheetName_Facility) + Environment.NewLine + Environment.NewLine;
                            SharedData.Log.AddLine(error.ToString(), _modCode);
                        }
                    }

                    //Floors
                    if (settings.ExportFloor)
                    {
                        progSteps += stepProgress;
                        _prog.UpdateProgress(progSteps, fName + " - " + CobieResources.ProgressSteps_FillingFloor);
                        SharedData.Log.AddLine("Exporting Floor", _modCode);

                        var error = CollectFloors(floorSheet, cDoc, docSettings.ParameterMap, currentSettings.Settings, settings.ExportAttribute, settings.ExportCoordinate, ref validation);
                        if (error != null)
                        {
                            message += string.Format(CobieResources.Warning_Export_SheetError, fName, error, CobieResources.SheetName_Floor) + Environment.NewLine + Environment.NewLine;
                            SharedData.Log.AddLine(error.ToString(), _modCode);
                        }
                    }

                    //Spaces
                    if (settings.ExportSpace)
                    {
                        progSteps += stepProgress;
                        _prog.UpdateProgress(progSteps, fName + " - " + CobieResources.ProgressSteps_FillingSpace);
                        SharedData.Log.AddLine("Exporting Space", _modCode);

                        var error = CollectSpaces(spaceSheet, cDoc, docSettings.ParameterMap, currentSettings.Settings, settings.ExportAttribute, settings.ExportCoordinate, ref validation);
                        if (error != null)
                        {
                            message += string.Format(CobieResources.Warning_Export_SheetError, fName, error, CobieResources.SheetName_Space) + Environment.NewLine + Environment.NewLine;
                            SharedData.Log.AddLine(error.ToString(), _modCode);
                        }
                    }

                    //Zones
                    if (settings.ExportZone)
                    {
                        progSteps += stepProgress;
                        _prog.UpdateProgress(progSteps, fName + " - " + CobieResources.ProgressSteps_FillingZone);
                        SharedData.Log.AddLine("Exporting Zone", _modCode);

                        // It is null when no parameter was missing.
                        var error = CollectZones(zoneSheet, cDoc, currentSettings.Settings, docSettings.ParameterMap, ref validation);
                        if (error != null)
                        {
                            message += string.Format(CobieResources.Warning_Export_SheetError, fName, error, CobieResources.SheetName_Zone) + Environment.NewLine + Environment.NewLine;
                            SharedData.Log.AddLine(error.ToString(), _modCode);
                        }
                    }

                    //Systems
                    if (settings.ExportSystem)
                    {
                        progSteps += stepProgress;
                        _prog.UpdateProgress(progSteps, fName + " - " + CobieResources.ProgressSteps_FillingSystem);
                        SharedData.Log.AddLine("Exporting System", _modCode);

                        var error = CollectSystems(sysSheet, cDoc, docSettings.ParameterMap, currentSettings.Settings, settings.ExportAttribute, ref validation);
                        if (error != null)
                        {
                            message += string.Format(CobieResources.Warning_Export_SheetError, fName, error, CobieResources.SheetName_System) + Environment.NewLine + Environment.NewLine;
                            SharedData.Log.AddLine(error.ToString(), _modCode);
                        }
                    }

                    //Types
                    if (settings.ExportType)
                    {
                        progSteps += stepProgress;
                        _prog.UpdateProgress(progSteps, fName + " - " + CobieResources.ProgressSteps_FillingType);
                        SharedData.Log.AddLine("Exporting Type", _modCode);

                        var error = CollectTypes(typeSheet, cDoc, currentSettings.Settings, docSettings.ParameterMap, settings.ExportAttribute, ref validation);
                        if (error != null)
                        {
                            message += string.Format(CobieResources.Warning_Export_SheetError, fName, error, CobieResources.SheetName_Type) + Environment.NewLine + Environment.NewLine;
                            SharedData.Log.AddLine(error.ToString(), _modCode);
                        }
                    }

                    //Components
                    if (settings.ExportComponent)
                    {
                        progSteps += stepProgress;
                        _prog.UpdateProgress(progSteps, fName + " - " + CobieResources.ProgressSteps_FillingComponent);
                        SharedData.Log.AddLine("Exporting Component", _modCode);

                        var error = CollectComponents(compSheet, cDoc, docSettings.ParameterMap, currentSettings.Settings, settings.ExportAttribute, settings.ExportCoordinate, ref validation);
                        if (error != null)
                        {
                            message += string.Format(CobieResources.Warning_Export_SheetError, fName, error, CobieResources.SheetName_Component) + Environment.NewLine + Environment.NewLine;
                            SharedData.Log.AddLine(error.ToString(), _modCode);
                        }
                    }
                }
                catch (IsolatedStorageException ex)
                {
                    // This exception is logged and shown to the user, but it does not set message,
                    // so the command can still report success.
                    SharedData.Log.AddLine("Caught Isolated Storage Exception:\n" + ex, _modCode, true);
                    AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short, CobieResources.Warning_ExportErrorPrimaryText, CobieResources.Warning_ExportErrorDescription + Environment.NewLine + Environment.NewLine + ex.Message);
                }
                catch (Exception ex)
                {
                    SharedData.Log.AddLine("Caught general exception in export block:\n" + ex, _modCode);
                    //make sure extra windows are closed
                    _prog.Close();
                    //Alert user if there is an export error
                    message = $"{message}{CobieResources.Warning_ExportFailed}:{Environment.NewLine}{ex}";
         
                }
            }

            var exporter = new CobieExporter(dirPathResourcesTemplate);
            exporter.ExportProgressChanged += Exporter_ExportProgressChanged;

            try
            {
                // Export runs even if gathering failed for some document, so the workbook holds
                // whatever was collected.
                exporter.Export(wbModel, out var exportMessage);
                if (!string.IsNullOrEmpty(exportMessage))
                {
                    // An exporter message replaces any gathering warnings collected so far.
                    message = exportMessage;
                }
            }
            catch (OverwriteFailedException)
            {
                // The target file could not be overwritten, so the user is told directly instead
                // of receiving a failure message.
                AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short, CobieResources.Warning_OverwriteFailedMainText, CobieResources.Warning_OverwriteFailedDescription, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                _prog.Close();
                return Result.Failed;
            }
            catch (Exception ex)
            {
                SharedData.Log.AddLine($"Exception in export:\n{ex}", _modCode);
                message = ex.Message;
                _prog.Close();
                return Result.Failed;
            }


            _prog.Close();
            
            // The validation window is modeless and shown even on failure, so its element links
            // still work after the command returns.
            if (validation.Count > 0)
            {
                // This document is kept for the ShowElements handler, which runs after Execute
                // returns.
                _revitDoc = commandData.Application.ActiveUIDocument.Document;
                var val = new Dlg_Validation(validation, settings.FilePath);
                new System.Windows.Interop.WindowInteropHelper(val).Owner = commandData.Application.MainWindowHandle;
                val.ShowElements += Dlg_ShowElements;
                val.Show();
            }

            // Any warning or error text ends the command as Failed, and the open-file prompt is
            // skipped.
            if (!string.IsNullOrEmpty(message)) return Result.Failed;

            //Message user about success
                    SharedData.Log.AddLine("Export successful", _modCode);

                    // The offer to open the file appears only when there were no validation
                    // entries. Otherwise the validation window is the result shown.
                    if (validation.Count == 0
                        && AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short,
                            CobieResources.Info_ExportSuccess,
                            CobieResources.Info_ExportSuccessQuestion,
                            AutodeskMessagebox.AutodeskMessageboxImages.Information,
                            new List<AutodeskMessagebox.AutodeskMessageboxResults>
                            {
                                AutodeskMessagebox.AutodeskMessageboxResults.Yes,
                                AutodeskMessagebox.AutodeskMessageboxResults.No
                            }) == AutodeskMessagebox.AutodeskMessageboxResults.Yes)
                    {
                        SharedData.Log.AddLine("Opening File", _modCode);
                        Utility.TryStartExternalLink(settings.FilePath);
                    }
                return Result.Succeeded;
        }
        #endregion

        #region Helper Methods
        /// <summary>Handles Export progress events from the exporter and refreshes the loading bar</summary>
        /// <param name="progressPercent">The represents the progress of the exporter as a number between 0 and 100</param>
        /// <param name="progressMessage">Text explaining current exporter progress</param>
        private void Exporter_ExportProgressChanged(double progressPercent, string progressMessage)
        {
            //Add the progress of gathering the data plus the progress percent exporting.
            var offsetPct = _progPctGathering + (_progPctExporting * (progressPercent / 100));
            _prog.UpdateProgress(offsetPct, progressMessage);
        }


        /// <summary>Collects Contact data from ProjectStandards table</summary>
        /// <param name="sheet">The contact sheet</param>
        /// <param name="contacts">All contacts allowed for export in the standards file</param>
        /// <param name="validation">Used to show validation warnings/errors in the context of the whole export.</param>
        /// <param name="idStyle">What value to assign the ID column when exporting</param>
        private void CollectContacts(SheetModel sheet, IEnumerable<Contact> contacts, IDStyle idStyle, ref List<ValidationResult> validation)
        {
            if (sheet == null) { throw new ArgumentNullException(nameof(sheet)); }
            if (contacts == null) { throw new ArgumentNullException(nameof(contacts)); }
            if (validation == null) { throw new ArgumentNullException(nameof(validation)); }

            //validation text for warning/errors for multiple levels from this sheet
            var emails = new List<string>();
            foreach (var contact in contacts)
            {
                if (string.IsNullOrEmpty(contact.EmailText))
                {
                    validation.Add(new ValidationResult { Message = string.Format(CobieResources.Validation_Export_ContactBlankEmail, contact.ID), COBieSheet = sheet.SheetName });
                }

                // A blank email still counts here, so several blank emails also produce a
                // duplication entry.
                if (emails.Contains(contact.EmailText))
                {
                    //Add error report that contact email already exists
                    var msg = string.Format(CobieResources.Validation_Export_EmailDuplication, contact.EmailText);
                    // Each duplicated address is reported once, however many contacts share it.
                    if (validation.FirstOrDefault(x => x.Message == msg) == null)
                        validation.Add(new ValidationResult { Message = msg, COBieSheet = sheet.SheetName });
                }
                else
                {
                    emails.Add(contact.EmailText);
                }

                //Get the contact ID based on IDType
                var exportId = idStyle == IDStyle.Mapped ? contact.ExternalId.Value : contact.ID.ToString();

                //Add hard-coded parameter assignments
                var exportObject = new ExportObjectModel(
                    new Dictionary<ColumnTypes, string>
                    {
                        {ColumnTypes.ExtSystem, _revitInfo},
                        {ColumnTypes.ExtObject, "IfcPersonAndOrganization"},
                        {ColumnTypes.ExternalId, exportId}
                    });

                foreach (var pd in contact.AllFields)
                {
                    switch (pd.DataType)
                    {
                        case ColumnTypes.CreatedOn:
                            // Dates are written in ISO 8601. A value that does not parse as a date
                            // is passed through unchanged.
                            exportObject.Columns.Add(pd.DataType, pd.ValueAsDate == null ? pd.Value : pd.ValueAsDate.Value.ToString("yyyy-MM-ddTHH:mm:ss")); //ISO 8601 format
                            break;
                        // ExternalId is set above from the ID style, and the stored field would
                        // otherwise duplicate the dictionary key.
                        case ColumnTypes.ExternalId:
                            //Already assigned above
                            break;
                        default:
                            exportObject.Columns.Add(pd.DataType, pd.Value);
                            break;
                    }

                }

                //Track sheets with data.  If no data is found and the sheet is exported it will still get the header rows.
                if (!_sheetsWithExportedData.Contains(CobieSheets.Contact))
                {
                    _sheetsWithExportedData.Add(CobieSheets.Contact);
                }

                //Add object to collection
                sheet.ExportObjects.Add(exportObject);
            }
        }


        /// <summary>Collects Facility (Building) and Site element data from the standards file</summary>
        /// <param name="sheet">Facility Sheet</param>
        /// <param name="revDoc">Revit Document (assist when calling Revit data populate methods)</param>
        /// <param name="settings">Setting Manager (to get export ID style)</param>
        /// <param name="exportAttributes">Determines whether to export attributes (outside of the function so that there's no conditional load)</param>
        /// <param name="docParameterMap">The task parameter map</param>
        /// <param name="validation">Used to show validation warnings/errors in the context of the whole export.</param>
        private Exception CollectFacility(SheetModel sheet, Document revDoc, SettingManager settings, bool exportAttributes, ParameterMap docParameterMap, ref List<ValidationResult> validation)
        {
            if (sheet == null) { throw new ArgumentNullException(nameof(sheet)); }
            if (revDoc == null) { throw new ArgumentNullException(nameof(revDoc)); }
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }
            if (docParameterMap == null) { throw new ArgumentNullException(nameof(docParameterMap)); }
            if (validation == null) { throw new ArgumentNullException(nameof(validation)); }

            //error and missing parameter reporting
            var errorParams = new List<string>();

            //Set up element
            var facilityEle = revDoc.ProjectInformation;
            var revitDataStore = UtilityRevit.GetDocumentRepository(revDoc);
            
            //Add hard-coded parameter assignments
            var exportObject = new ExportObjectModel(
                new Dictionary<ColumnTypes, string>
                {
                        {ColumnTypes.Name, GetValueParamWithNullValidation(ref validation, settings, docParameterMap, sheet.SheetName, facilityEle, "COBie.Facility.Name", ref errorParams)},
                        {ColumnTypes.CreatedBy, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.CreatedBy", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.CreatedOn, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.CreatedOn", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.Category, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.Category", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.ProjectName, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.ProjectName", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.SiteName, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.SiteName", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.LinearUnits, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.LinearUnits", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.AreaUnits, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.AreaUnits", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.VolumeUnits, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.VolumeUnits", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.CurrencyUnit, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.CurrencyUnit", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.AreaMeasurement, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.AreaMeasurement", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.Description, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.Description", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.ProjectDescription, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.ProjectDescription", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.SiteDescription, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.SiteDescription", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.Phase, ExportValueUtilities.GetExportParameterValue(facilityEle, "COBie.Facility.Phase", docParameterMap, revitDataStore.Settings, ref errorParams)},
                        {ColumnTypes.ExtSystem, _revitInfo},
                        {ColumnTypes.ExternalProjectObject, "IfcProject"},
                        {ColumnTypes.ExternalProjectIdentifier, ExporterIFCUtils.CreateProjectLevelGUID(revDoc,IFCProjectLevelGUIDType.Project)},
                        {ColumnTypes.ExternalSiteObject, "IfcSite"},
                        {ColumnTypes.ExternalSiteIdentifier, ExporterIFCUtils.CreateProjectLevelGUID(revDoc,IFCProjectLevelGUIDType.Site)},
                        {ColumnTypes.ExternalFacilityObject, "IfcBuilding"},
                        {ColumnTypes.ExternalFacilityIdentifier, ExporterIFCUtils.CreateProjectLevelGUID(revDoc,IFCProjectLevelGUIDType.Building)}    
                    });
            //Add object to collection
            sheet.ExportObjects.Add(exportObject);


            //Track sheets with data.  If no data is found and the sheet is exported it will still get the header rows.
            if (!_sheetsWithExportedData.Contains(CobieSheets.Facility))
            {
                _sheetsWithExportedData.Add(CobieSheets.Facility);
            }

            //Get attributes
            if (exportAttributes)
            {
                SetAttributes(facilityEle, sheet.SheetName, settings, docParameterMap, ParameterTypes.Instance, ref errorParams);
            }

            // Missing parameters don't stop the sheet. The rows stay, and the caller turns this
            // into a warning in message.
            if (errorParams.Count > 0) return new Exception(CobieResources.Validation_Export_ParametersNotFound + string.Join(", ", errorParams));
            return null;
        }

        
        /// <summary>Collects Floor data for all level elements</summary>
        /// <param name="sheet">Floor Sheet</param>
        /// <param name="revDoc">Revit Document (assist when calling Revit data populate methods)</param>
        /// <param name="docParameterMap">The task parameter map</param>
        /// <param name="settings"></param>
        /// <param name="exportAttributes">Determines whether to export attributes (outside of the function so that there's no conditional load)</param>
        /// <param name="exportCoordinates">True to export coordinate tables.</param>
        /// <param name="validation">Used to show validation warnings/errors in the context of the whole export.</param>
        private Exception CollectFloors(SheetModel sheet, Document revDoc, ParameterMap docParameterMap, SettingManager settings, bool exportAttributes, bool exportCoordinates, ref List<ValidationResult> validation)
        {
            if (sheet == null) { throw new ArgumentNullException(nameof(sheet)); }
            if (revDoc == null) { throw new ArgumentNullException(nameof(revDoc)); }
            if (docParameterMap == null) { throw new ArgumentNullException(nameof(docParameterMap)); }
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }
            if (validation == null) { throw new ArgumentNullException(nameof(validation)); }

            //error and missing parameter reporting
            var errorParams = new List<string>();
            //duplication detection
            var nameNodes = new Dictionary<string, List<ElementId>>();
            //Filter levels by export settings
            foreach (var ele in new FilteredElementCollector(revDoc).OfClass(typeof(Level)).Cast<Level>().Where(x => UtilityRevit.ShouldElementExport(x, settings, docParameterMap)))
            {
                var odmName = GetValueParamWithNullValidation(ref validation, settings, docParameterMap, sheet.SheetName, ele, "COBie.Floor.Name", ref errorParams);
                // Empty names are left out of duplicate detection. They are already reported as a
                // missing required value.
                if (!string.IsNullOrEmpty(odmName))
                {
                    if (nameNodes.ContainsKey(odmName))
                    {
                        nameNodes[odmName].Add(ele.Id);
                    }
                    else
                    {
                        nameNodes.Add(odmName, new List<ElementId> { ele.Id });
                    }
                }

                //Add hard-coded parameter assignments
                var exportObject = new ExportObjectModel(
                    new Dictionary<ColumnTypes, string>
                    {
                        {ColumnTypes.Name, odmName},
                        {ColumnTypes.CreatedBy, ExportValueUtilities.GetExportParameterValue(ele, "COBie.CreatedBy", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.CreatedOn, ExportValueUtilities.GetExportParameterValue(ele, "COBie.CreatedOn", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.Category, ExportValueUtilities.GetExportParameterValue(ele, "COBie.Floor.Category", docParameterMap, settings, ref errorParams, CobieResources.SheetName_Floor)},
                        {ColumnTypes.ExtSystem, _revitInfo},
                        {ColumnTypes.ExtObject, GetIfcClass(ele)},
                        {ColumnTypes.ExternalId, ExportValueUtilities.GetExportID(ele, ref errorParams, docParameterMap, settings)},
                        {ColumnTypes.Description, ExportValueUtilities.GetExportParameterValue(ele, "COBie.Floor.Description", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.Elevation, ExportValueUtilities.GetExportParameterValue(ele, "COBie.Floor.Elevation", docParameterMap, settings, ref errorParams,"", false)},
                        {ColumnTypes.Height, ExportValueUtilities.GetExportParameterValue(ele, "COBie.Floor.Height", docParameterMap, settings, ref errorParams)}
                    });
                //Add object to collection
                sheet.ExportObjects.Add(exportObject);

                //Track sheets with data.  If no data is found and the sheet is exported it will still get the header rows.
                if (!_sheetsWithExportedData.Contains(CobieSheets.Floor))
                {
                    _sheetsWithExportedData.Add(CobieSheets.Floor);
                }

                if (exportAttributes)
                {
                    SetAttributes(ele, sheet.SheetName, settings, docParameterMap, ParameterTypes.Instance, ref errorParams);
                }

                if (exportCoordinates)
                {
                    SetCoordinates(ele, odmName, sheet.SheetName, settings, docParameterMap, ref errorParams);
                }
            }

            //Validation - look for name duplication
            validation.AddRange(nameNodes.Where(x => x.Value.Count > 1).Select(x => GetValidationResult(x, sheet.SheetName)));

            if (errorParams.Count > 0) return new Exception(CobieResources.Validation_Export_ParametersNotFound + string.Join(", ", errorParams));
            return null;
        }
        /// <summary>Collects Space data from each space within another element (such as a floor)</summary>
        /// <param name="sheet">Floor Sheet</param>
        /// <param name="revDoc">Revit Document (assist when calling Revit data populate methods)</param>
        /// <param name="docParameterMap">The task parameter map</param>
        /// <param name="settings"></param>
        /// <param name="exportAttributes">Determines whether to export attributes (outside of the function so that there's no conditional load)</param>
        /// <param name="exportCoordinates">True to export coordinate tables.</param>
        /// <param name="validation">Used to show validation warnings/errors in the context of the whole export.</param>
        private Exception CollectSpaces(SheetModel sheet, Document revDoc, ParameterMap docParameterMap, SettingManager settings, bool exportAttributes, bool exportCoordinates, ref List<ValidationResult> validation)
        {
            if (sheet == null) { throw new ArgumentNullException(nameof(sheet)); }
            if (revDoc == null) { throw new ArgumentNullException(nameof(revDoc)); }
            if (docParameterMap == null) { throw new ArgumentNullException(nameof(docParameterMap)); }
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }
            if (validation == null) { throw new ArgumentNullException(nameof(validation)); }

            //error and missing parameter reporting
            var errorParams = new List<string>();
            //duplication detection
            var nameNodes = new Dictionary<string, List<ElementId>>();

            //Collect rooms and spaces in revDoc
            foreach (var ele in new FilteredElementCollector(revDoc).OfClass(typeof(SpatialElement)).Where(x => (x is Room || x is Space) && UtilityRevit.ShouldElementExport(x, settings, docParameterMap)))
            {
                var odmName = GetValueParamWithNullValidation(ref validation, settings, docParameterMap, sheet.SheetName, ele, "COBie.Space.Name", ref errorParams);
                if (!string.IsNullOrEmpty(odmName))
                {
                    if (nameNodes.ContainsKey(odmName))
                    {
                        nameNodes[odmName].Add(ele.Id);
                    }
                    else
                    {
                        nameNodes.Add(odmName, new List<ElementId> { ele.Id });
                    }
                }

                //Add hard-coded parameter assignments
                var exportObject = new ExportObjectModel(
                    new Dictionary<ColumnTypes, string>
                    {
                        {ColumnTypes.Name, odmName},
                        {ColumnTypes.CreatedBy, ExportValueUtilities.GetExportParameterValue(ele, "COBie.CreatedBy", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.CreatedOn, ExportValueUtilities.GetExportParameterValue(ele, "COBie.CreatedOn", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.Category, ExportValueUtilities.GetExportParameterValue(ele, "COBie.Space.Category", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.FloorName, ele.LevelId.GetIdNumericValue() == ElementId.InvalidElementId.GetIdNumericValue() ? CobieResources.DefaultText_Unplaced : ExportValueUtilities.GetExportParameterValue(revDoc.GetElement(ele.LevelId), "COBie.Floor.Name", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.Description, ExportValueUtilities.GetExportParameterValue(ele, "COBie.Space.Description", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.ExtSystem, _revitInfo},
                        {ColumnTypes.ExtObject, GetIfcClass(ele)},
                        {ColumnTypes.ExternalId, ExportValueUtilities.GetExportID(ele, ref errorParams, docParameterMap, settings)},
                        {ColumnTypes.RoomTag, ExportValueUtilities.GetExportParameterValue(ele, "COBie.Space.RoomTag", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.UsableHeight, ExportValueUtilities.GetExportParameterValue(ele, "COBie.Space.UsableHeight", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.GrossArea, ExportValueUtilities.GetExportParameterValue(ele, "COBie.Space.GrossArea", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.NetArea, ExportValueUtilities.GetExportParameterValue(ele, "COBie.Space.NetArea", docParameterMap, settings, ref errorParams)}
                    });
                //Add object to collection
                sheet.ExportObjects.Add(exportObject);

                //Get attributes
                if (exportAttributes)
                {
                    SetAttributes(ele, sheet.SheetName, settings, docParameterMap, ParameterTypes.Instance, ref errorParams);
                }

                //Get coordinates
                if (exportCoordinates)
                {
                    SetCoordinates(ele, odmName, sheet.SheetName, settings, docParameterMap, ref errorParams);
                }

                //Track sheets with data.  If no data is found and the sheet is exported it will still get the header rows.
                if (!_sheetsWithExportedData.Contains(CobieSheets.Space))
                {
                    _sheetsWithExportedData.Add(CobieSheets.Space);
                }
            }

            //Validation
            //Validation - look for name duplication
            validation.AddRange(nameNodes.Where(x => x.Value.Count > 1).Select(x => GetValidationResult(x, sheet.SheetName)));

            if (errorParams.Count > 0) return new Exception(CobieResources.Validation_Export_ParametersNotFound + string.Join(", ", errorParams));
            return null;
        }
        /// <summary>Collects System data from a model.</summary>
        /// <param name="sheet">System Sheet</param>
        /// <param name="revDoc">Revit Document (assist when calling Revit data populate methods)</param>
        /// <param name="docParameterMap">The task parameter map</param>
        /// <param name="settings"></param>
        /// <param name="exportAttributes">Determines whether to export attributes (outside of the function so that there's no conditional load)</param>
        /// <param name="validation">Used to show validation warnings/errors in the context of the whole export.</param>
        private Exception CollectSystems(SheetModel sheet, Document revDoc, ParameterMap docParameterMap, SettingManager settings, bool exportAttributes, ref List<ValidationResult> validation)
        {
            if (sheet == null) { throw new ArgumentNullException(nameof(sheet)); }
            if (revDoc == null) { throw new ArgumentNullException(nameof(revDoc)); }
            if (docParameterMap == null) { throw new ArgumentNullException(nameof(docParameterMap)); }
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }
            if (validation == null) { throw new ArgumentNullException(nameof(validation)); }

            //error and missing parameter reporting
            var errorParams = new List<string>();
            //duplication detection
            var nameNodes = new Dictionary<string, List<ElementId>>();

            //use revitDoc not commandData.Application.ActiveUIDocument.Document (support link export)
            foreach (var ele in new FilteredElementCollector(revDoc).OfClass(typeof(MEPSystem)).Cast<MEPSystem>().Where(x => UtilityRevit.ShouldElementExport(x, settings, docParameterMap)))
            {
                var systemElems = new List<Element>();
                switch (ele)
                {
                    case MechanicalSystem _:
                        systemElems = ((MechanicalSystem)ele).DuctNetwork.Cast<Element>().ToList();
                        break;
                    case PipingSystem _:
                        systemElems = ((PipingSystem)ele).PipingNetwork.Cast<Element>().ToList();
                        break;
                    default:
                        systemElems = ele.Elements.Cast<Element>().ToList();
                        break;
                }

                //These require a null check
                // ReSharper disable once PossibleMultipleEnumeration
                systemElems = systemElems.Where(x => x.Category != null && !x.Category.Name.ToLower().Contains(CobieResources.Label_Placeholder.ToLower())).ToList();

                //Shared system values
                var createdBy = ExportValueUtilities.GetExportParameterValue(ele, "COBie.CreatedBy", docParameterMap, settings, ref errorParams);
                var createdOn = ExportValueUtilities.GetExportParameterValue(ele, "COBie.CreatedOn", docParameterMap, settings, ref errorParams);
                var category = ExportValueUtilities.GetExportParameterValue(ele, "COBie.System.Category", docParameterMap, settings, ref errorParams);
                var description = ExportValueUtilities.GetExportParameterValue(ele, "COBie.System.Description", docParameterMap, settings, ref errorParams);
                // Component name errors from the CSV lambda go here, because a ref local cannot be
                // captured in a lambda. They are merged into errorParams after the switch.
                var loopErrorParams = new List<string>();

                //System and Component are written in a row depending on setting to list as Distribution or Zone
                switch (settings.ListOptionComponents)
                {
                    case ListOptions.AsDelimitedList:
                        var systemName = GetValueParamWithNullValidation(ref validation, settings, docParameterMap, sheet.SheetName, ele, "COBie.System.Name", ref errorParams);
                        if (!string.IsNullOrEmpty(systemName))
                        {
                            if (nameNodes.ContainsKey(systemName))
                            {
                                nameNodes[systemName].Add(ele.Id);
                            }
                            else
                            {
                                nameNodes.Add(systemName, new List<ElementId> { ele.Id });
                            }
                        }

                        //CSV list of all components
                        // ReSharper disable once PossibleMultipleEnumeration
                        var compList = string.Join(",", systemElems.Select(x => ExportValueUtilities.GetExportParameterValue(x, "COBie.Component.Name", docParameterMap, settings, ref loopErrorParams)));
                        //Add hard-coded parameter assignments
                        var exportObject = new ExportObjectModel(
                            new Dictionary<ColumnTypes, string>
                            {
                                {ColumnTypes.Name, systemName},
                                {ColumnTypes.CreatedBy, createdBy},
                                {ColumnTypes.CreatedOn, createdOn},
                                {ColumnTypes.Category, category},
                                {ColumnTypes.ExtSystem, _revitInfo},
                                {ColumnTypes.ExtObject, GetIfcClass(ele)},
                                {ColumnTypes.ExternalId, ExportValueUtilities.GetExportID(ele, ref errorParams, docParameterMap, settings)},
                                {ColumnTypes.ComponentNames, compList},
                                {ColumnTypes.Description, description}
                            });
                        //Add object to collection
                        sheet.ExportObjects.Add(exportObject);


                        //Get attributes
                        if (exportAttributes)
                        {
                            SetAttributes(ele, sheet.SheetName, settings, docParameterMap, ParameterTypes.Instance, ref errorParams);
                        }

                        break;
                    case ListOptions.AsUniqueLines:
                        // The name is read for every member, but the system id enters duplicate
                        // detection only once. Otherwise one system with many members would count
                        // as its own duplicate.
                        var usedType = false;
                        // ReSharper disable once PossibleMultipleEnumeration
                        foreach (var item in systemElems)
                        {
                            var rowSystemName = GetValueParamWithNullValidation(ref validation, settings, docParameterMap, sheet.SheetName, ele, "COBie.System.Name", ref errorParams);
                            //Only record the system name once for duplication detection
                            if (!usedType && !string.IsNullOrEmpty(rowSystemName))
                            {
                                if (nameNodes.ContainsKey(rowSystemName))
                                {
                                    nameNodes[rowSystemName].Add(ele.Id);
                                }
                                else
                                {
                                    nameNodes.Add(rowSystemName, new List<ElementId> { ele.Id });
                                }

                                usedType = true;
                            }

                            //Add hard-coded parameter assignments
                            var export1 = new ExportObjectModel(
                                new Dictionary<ColumnTypes, string>
                                {
                                    {ColumnTypes.Name, rowSystemName},
                                    {ColumnTypes.CreatedBy, createdBy},
                                    {ColumnTypes.CreatedOn, createdOn},
                                    {ColumnTypes.Category, category},
                                    {ColumnTypes.ExtSystem, _revitInfo},
                                    {ColumnTypes.ExtObject, GetIfcClass(ele)},
                                    {ColumnTypes.ExternalId, settings.UseRevitID ? ele.Id.GetIdStringValue() : ele.UniqueId},
                                    {ColumnTypes.ComponentNames, ExportValueUtilities.GetExportParameterValue(item, "COBie.Component.Name", docParameterMap, settings, ref errorParams)},
                                    {ColumnTypes.Description, description}
                                });
                            //Add object to collection
                            sheet.ExportObjects.Add(export1);
                        }
                        //Get attributes outside of loop
                        if (exportAttributes)
                        {
                            SetAttributes(ele, sheet.SheetName, settings, docParameterMap, ParameterTypes.Instance, ref errorParams);
                        }

                        break;
                }
                //Validation
                if (loopErrorParams.Any())
                    errorParams.AddRange(loopErrorParams);

                //Export components and types not included in the filter for this export.
                if (settings.ComponentsInSystems)
                {
                    // ReSharper disable once PossibleMultipleEnumeration
                    foreach (var e in systemElems.Where(x => x.Category != null && !x.Category.Name.ToLower().Contains(CobieResources.Label_Placeholder.ToLower())))
                    {
                        // An element already accepted by the export filter will get its own
                        // component row. Only filtered-out members are queued here, and each id is
                        // queued once.
                        if (!UtilityRevit.ShouldElementExport(e, settings, docParameterMap))
                        {
                            //do not add if the element is already in the collection
                            if (_extraComponents.FirstOrDefault(x => x.Id.GetIdNumericValue() == e.Id.GetIdNumericValue()) == null)
                                _extraComponents.Add(e);
                        }

                        var eTy = revDoc.GetElement(e.GetTypeId());

                        // A missing type, or a type the filter already exports, is skipped. Only
                        // filtered-out types join the extra list.
                        if (eTy == null || UtilityRevit.ShouldElementExport(eTy, settings, docParameterMap)) continue;

                        //do not add if the element is already in the collection
                        if (_extraTypes.FirstOrDefault(x => x.Id.GetIdNumericValue() == eTy.Id.GetIdNumericValue()) == null)
                            _extraTypes.Add(eTy);
                    }
                }

                //Track sheets with data.  If no data is found and the sheet is exported it will still get the header rows.
                if (!_sheetsWithExportedData.Contains(CobieSheets.System))
                {
                    _sheetsWithExportedData.Add(CobieSheets.System);
                }
            }

            //Validation - look for name duplication
            validation.AddRange(nameNodes.Where(x => x.Value.Count > 1).Select(x => GetValidationResult(x, sheet.SheetName)));

            if (errorParams.Count > 0) return new Exception(CobieResources.Validation_Export_ParametersNotFound + string.Join(", ", errorParams));
            return null;
        }
        /// <summary>Collect types data from all visible element types in the model.</summary>
        /// <param name="sheet">Type sheet</param>
        /// <param name="revDoc">Revit document (so that it can be passed when needed).</param>
        /// <param name="settings">SettingManager with all the user specified settings</param>
        /// <param name="docParameterMap"></param>
        /// <param name="exportAttributes">Allows exporting attributes (by pulling out condition, this saves perf).</param>
        /// <param name="validation">Validation list for messages to be compiled</param>
        private Exception CollectTypes(SheetModel sheet, Document revDoc, SettingManager settings, ParameterMap docParameterMap, bool exportAttributes, ref List<ValidationResult> validation)
        {
            if (sheet == null) { throw new ArgumentNullException(nameof(sheet)); }
            if (revDoc == null) { throw new ArgumentNullException(nameof(revDoc)); }
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }
            if (docParameterMap == null) { throw new ArgumentNullException(nameof(docParameterMap)); }
            if (validation == null) { throw new ArgumentNullException(nameof(validation)); }

            //error and missing parameter reporting
            var errorParams = new List<string>();
            //duplication detection
            var nameNodes = new Dictionary<string, List<ElementId>>();

            //Only gather types from the used category list
            foreach (var bic in docParameterMap.Mappings.First(x => x.RootParameterName == "COBie.Type.AssetType").BICategories.Select(x => x.GetBuiltInCategoryObject()))
            {
                // Union removes an extra type that the category collector already returned, so no
                // type gets two rows.
                foreach (var e in new FilteredElementCollector(revDoc).OfCategory(bic).WhereElementIsElementType().Where(x => UtilityRevit.ShouldElementExport(x, settings, docParameterMap)).Union(_extraTypes))
                {
                    var name = GetValueParamWithNullValidation(ref validation, settings, docParameterMap, sheet.SheetName, e, "COBie.Type.Name", ref errorParams);
                    if (!string.IsNullOrEmpty(name))
                    {
                        if (nameNodes.ContainsKey(name))
                        {
                            nameNodes[name].Add(e.Id);
                        }
                        else
                        {
                            nameNodes.Add(name, new List<ElementId> { e.Id });
                        }
                    }

                    var exportObject = new ExportObjectModel(
                        new Dictionary<ColumnTypes, string>
                        {
                            {ColumnTypes.Name, name},
                            {ColumnTypes.CreatedBy, ExportValueUtilities.GetExportParameterValue(e, "COBie.Type.CreatedBy", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.CreatedOn, ExportValueUtilities.GetExportParameterValue(e, "COBie.Type.CreatedOn", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.Category, ExportValueUtilities.GetExportParameterValue(e, "COBie.Type.Category", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.Description, ExportValueUtilities.GetExportParameterValue(e, "COBie.Type.Description", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.Manufacturer, ExportValueUtilities.GetExportParameterValue(e, "COBie.Type.Manufacturer", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.ModelNumber, ExportValueUtilities.GetExportParameterValue(e, "COBie.Type.ModelNumber", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.ExtSystem, _revitInfo},
                            {ColumnTypes.ExtObject, GetIfcClass(e)},
                            {ColumnTypes.ExternalId, ExportValueUtilities.GetExportID(e, ref errorParams, docParameterMap, settings)},
                            {ColumnTypes.ReplacementCost, ExportValueUtilities.GetExportParameterValue(e, "COBie.Type.ReplacementCost", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.Length, ExportValueUtilities.GetExportParameterValue(e, "COBie.Type.Length", docParameterMap, settings, ref errorParams, CobieResources.DefaultText_NA, true, true)},
                            {ColumnTypes.Area, ExportValueUtilities.GetExportParameterValue(e, "COBie.Type.Area", docParameterMap, settings, ref errorParams, CobieResources.DefaultText_NA, true, true)}
                        });
                    //Add remaining user-mapped columns
                    foreach (var x in docParameterMap.Mappings.Where(x => x.SheetType == CobieSheets.Type && !exportObject.Columns.ContainsKey(x.ColumnType)))
                    {
                        exportObject.Columns.Add(x.ColumnType, ExportValueUtilities.GetExportParameterValue(e, x.RootParameterName, docParameterMap, settings, ref errorParams));
                    }

                    //Add object to collection
                    sheet.ExportObjects.Add(exportObject);

                    if (exportAttributes)
                    {
                        SetAttributes(e, sheet.SheetName, settings, docParameterMap, ParameterTypes.Type, ref errorParams);
                    }

                    //Track sheets with data.  If no data is found and the sheet is exported it will still get the header rows.
                    if (!_sheetsWithExportedData.Contains(CobieSheets.Type))
                    {
                        _sheetsWithExportedData.Add(CobieSheets.Type);
                    }
                }

                // The extra types from the system pass are unioned into the first category only,
                // then cleared. Later categories therefore never repeat them, and the list starts
                // empty for the next document.
                _extraTypes.Clear();
            }

            //Validation - look for name duplication
            validation.AddRange(nameNodes.Where(x => x.Value.Count > 1).Select(x => GetValidationResult(x, sheet.SheetName)));

            if (errorParams.Count > 0) return new Exception(CobieResources.Validation_Export_ParametersNotFound + string.Join(", ", errorParams));
            return null;
        }
        /// <summary>Collect components from a Revit Document</summary>
        /// <param name="sheet">The sheet model to work on</param>
        /// <param name="revDoc">The Revit document to work with</param>
        /// <param name="docParameterMap">The task parameter map</param>
        /// <param name="settings">Used to control certain behavior</param>
        /// <param name="exportAttributes">True to export attributes</param>
        /// <param name="exportCoordinates">True to export coordinate tables.</param>
        /// <param name="validation">Used to show validation warnings/errors in the context of the whole export.</param>
        private Exception CollectComponents(SheetModel sheet, Document revDoc, ParameterMap docParameterMap, SettingManager settings, bool exportAttributes, bool exportCoordinates, ref List<ValidationResult> validation)
        {
            if (sheet == null) { throw new ArgumentNullException(nameof(sheet)); }
            if (revDoc == null) { throw new ArgumentNullException(nameof(revDoc)); }
            if (docParameterMap == null) { throw new ArgumentNullException(nameof(docParameterMap)); }
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }
            if (validation == null) { throw new ArgumentNullException(nameof(validation)); }

            //error and missing parameter reporting
            var errorParams = new List<string>();
            //duplication detection
            var nameNodes = new Dictionary<string, List<ElementId>>();

            //Only gather elements from the used category list
            foreach (var bic in docParameterMap.Mappings.First(x => x.RootParameterName == "COBie.Type.AssetType").BICategories.Select(x => x.GetBuiltInCategoryObject())) //Assume maintained Type and Component list
            {

                // Union removes an extra component that the category collector already returned,
                // so no component gets two rows.
                foreach (var e in new FilteredElementCollector(revDoc).OfCategory(bic).WhereElementIsNotElementType().Where(x => UtilityRevit.ShouldElementExport(x, settings, docParameterMap)).Union(_extraComponents))
                {
                    var name = GetValueParamWithNullValidation(ref validation, settings, docParameterMap, sheet.SheetName, e, "COBie.Component.Name", ref errorParams);
                    if (!string.IsNullOrEmpty(name))
                    {
                        if (nameNodes.ContainsKey(name))
                        {
                            nameNodes[name].Add(e.Id);
                        }
                        else
                        {
                            nameNodes.Add(name, new List<ElementId> { e.Id });
                        }
                    }

                    //Export Object
                    var exportObject = new ExportObjectModel(
                        new Dictionary<ColumnTypes, string>
                        {
                            {ColumnTypes.Name, name},
                            {ColumnTypes.CreatedBy, ExportValueUtilities.GetExportParameterValue(e, "COBie.CreatedBy", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.CreatedOn, ExportValueUtilities.GetExportParameterValue(e, "COBie.CreatedOn", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.TypeName, ExportValueUtilities.GetExportParameterValue(revDoc.GetElement(e.GetTypeId()), "COBie.Type.Name", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.Space, ExportValueUtilities.GetExportParameterValue(e, "COBie.Component.Space", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.Description, ExportValueUtilities.GetExportParameterValue(e, "COBie.Component.Description", docParameterMap, settings, ref errorParams)},
                            {ColumnTypes.ExtSystem, _revitInfo},
                            {ColumnTypes.ExtObject, GetIfcClass(e)},
                            {ColumnTypes.ExternalId, ExportValueUtilities.GetExportID(e, ref errorParams, docParameterMap, settings)},
                            {ColumnTypes.Length, ExportValueUtilities.GetExportParameterValue(e, "COBie.Component.Length", docParameterMap, settings, ref errorParams, CobieResources.DefaultText_NA, true, true)},
                            {ColumnTypes.Area, ExportValueUtilities.GetExportParameterValue(e, "COBie.Component.Area", docParameterMap, settings, ref errorParams, CobieResources.DefaultText_NA, true, true)}
                        });

                    //Add remaining user-mapped columns
                    foreach (var x in docParameterMap.Mappings.Where(x => x.SheetType == CobieSheets.Component && !exportObject.Columns.ContainsKey(x.ColumnType)))
                    {
                        exportObject.Columns.Add(x.ColumnType, ExportValueUtilities.GetExportParameterValue(e, x.RootParameterName, docParameterMap, settings, ref errorParams));
                    }
                    //Add object to collection
                    sheet.ExportObjects.Add(exportObject);

                    //Get attributes
                    if (exportAttributes)
                    {
                        SetAttributes(e, sheet.SheetName, settings, docParameterMap, ParameterTypes.Instance, ref errorParams);
                    }

                    //Get coordinates
                    if (exportCoordinates)
                    {
                        SetCoordinates(e, name, sheet.SheetName, settings, docParameterMap, ref errorParams);
                    }

                    //Track sheets with data.  If no data is found and the sheet is exported it will still get the header rows.
                    if (!_sheetsWithExportedData.Contains(CobieSheets.Component))
                    {
                        _sheetsWithExportedData.Add(CobieSheets.Component);
                    }
                }

                // The extra components from the system pass are unioned into the first category
                // only, then cleared. Later categories don't repeat them, and one document's
                // extras never leak into the next document.
                _extraComponents.Clear();
            }

            //Validation - look for name duplication
            validation.AddRange(nameNodes.Where(x => x.Value.Count > 1).Select(x => GetValidationResult(x, sheet.SheetName)));

            if (errorParams.Count > 0) return new Exception(CobieResources.Validation_Export_ParametersNotFound + string.Join(", ", errorParams));
            return null;
        }
        /// <summary>Collects Zone data and only export unique values per zone.  The same zone param can exist on multiple spaces.</summary>
        /// <param name="sheet">Zone Sheet</param>
        /// <param name="revDoc">Revit Document (assist when calling Revit data populate methods)</param>
        /// <param name="settings">Collection of user settings.</param>
        /// <param name="docParameterMap">The current document parameter map</param>
        /// <param name="validation">Used to show validation warnings/errors in the context of the whole export.</param>
        private Exception CollectZones(SheetModel sheet, Document revDoc, SettingManager settings, ParameterMap docParameterMap, ref List<ValidationResult> validation)
        {
            if (sheet == null) { throw new ArgumentNullException(nameof(sheet)); }
            if (revDoc == null) { throw new ArgumentNullException(nameof(revDoc)); }
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }
            if (docParameterMap == null) { throw new ArgumentNullException(nameof(docParameterMap)); }
            if (validation == null) { throw new ArgumentNullException(nameof(validation)); }

            //error and missing parameter reporting
            var errorParams = new List<string>();

            //Collect space elements mapped to zones
            var zCon = new ZoneConnector(revDoc, new DataRepositoryExtensibleStorage(revDoc), null);
            var spaces = zCon.GetSpaces();

            //List of exportable elements (by COBie definition)
            var zones = zCon.GetZones(spaces).ToList();

            //Then validate and collect the information
            foreach (var ele in zones)
            {
                // The zone id follows the same ID style setting as contacts.
                var exportId = settings.IDType == IDStyle.Mapped ? ele.ExternalID : ele.ID.ToString();
                var loopErrorParams = new List<string>();
                // With AllInOne, one row lists all space names comma-separated. With Listed, the
                // zone repeats once per space and keeps the same ExternalId.
                switch (settings.ListOptionZones)
                {
                    case ListOptions.AsDelimitedList:
                        //All in One export
                        var exportObject = new ExportObjectModel(
                            new Dictionary<ColumnTypes, string>
                            {
                                {ColumnTypes.Name, ele.Name},
                                {ColumnTypes.CreatedBy, ele.CreatedBy},
                                {ColumnTypes.CreatedOn, ele.CreatedOn},
                                {ColumnTypes.Category, ele.Category},
                                {ColumnTypes.SpaceNames, string.Join(",", ele.Spaces.Select(x => GetExportFromSpaceData(revDoc, x, docParameterMap, settings, ref loopErrorParams)))},
                                {ColumnTypes.ExtSystem, _revitInfo},
                                {ColumnTypes.ExtObject, "IfcZone"},
                                {ColumnTypes.ExternalId, exportId},
                                {ColumnTypes.Description, ele.Description}
                            });
                        //Add object to collection
                        sheet.ExportObjects.Add(exportObject);
                        break;
                    case ListOptions.AsUniqueLines:
                        //Listed individually
                        foreach (var item in ele.Spaces)
                        {
                            var exportObject2 = new ExportObjectModel(
                                new Dictionary<ColumnTypes, string>
                                {
                                    {ColumnTypes.Name, ele.Name},
                                    {ColumnTypes.CreatedBy, ele.CreatedBy},
                                    {ColumnTypes.CreatedOn, ele.CreatedOn},
                                    {ColumnTypes.Category, ele.Category},
                                    {ColumnTypes.SpaceNames, GetExportFromSpaceData(revDoc, item, docParameterMap, settings, ref loopErrorParams)},
                                    {ColumnTypes.ExtSystem, _revitInfo},
                                    {ColumnTypes.ExtObject, "IfcZone"},
                                    {ColumnTypes.ExternalId, exportId},
                                    {ColumnTypes.Description, ele.Description}
                                });
                            //Add object to collection
                            sheet.ExportObjects.Add(exportObject2);
                        }
                        break;
                }
                //Validation
                if (loopErrorParams.Any())
                    errorParams.AddRange(loopErrorParams);

                //Track sheets with data.  If no data is found and the sheet is exported it will still get the header rows.
                if (!_sheetsWithExportedData.Contains(CobieSheets.Zone))
                {
                    _sheetsWithExportedData.Add(CobieSheets.Zone);
                }
            }

            //Validation
            if (zones.Any(x => string.IsNullOrEmpty(x.Name)))
            {
                validation.Add(new ValidationResult { Message = CobieResources.Validation_Export_BlankNameZone, COBieSheet = sheet.SheetName });
            }
            // Blank names also group together, so several unnamed zones also raise a
            // duplicate-name entry.
            foreach (var zone in zones.GroupBy(x => x.Name).Where(x => x.Count() > 1))
            {
                validation.Add(new ValidationResult { Message = string.Format(CobieResources.Validation_Export_NameDuplicationZones, zone.Key), COBieSheet = sheet.SheetName });
            }

            if (errorParams.Count > 0) return new Exception(CobieResources.Validation_Export_ParametersNotFound + string.Join(", ", errorParams));
            return null;
        }

        /// <summary>Workhorse to return an override value if a node comes back null.  For this to work it must be ref and don't call this while iterating the collection.</summary>
        /// <param name="validation">ref list of validations</param>
        /// <param name="settings">User-settings to control behaviors</param>
        /// <param name="e">Element to export.</param>
        /// <param name="docParameterMap">Parameter Task map for the current document</param>
        /// <param name="rootParamName">The root parameter to look up.</param>
        /// <param name="sht">Sheet name for the validation result</param>
        /// <param name="errorParams">Parameter errors not matching category</param>
        /// <param name="defaultOverride">Defauilt value if node is not set.</param>
        /// <param name="overrideZero">True to override the export value when it is 0 in Revit.  "0" is a common warning that pops up even if the value should be acceptable.</param>
        /// <param name="overrideNegative">True to override the export value when it is negative.  Negative values can sometimes represent a flaw in the Revit model.</param>
        private string GetValueParamWithNullValidation(ref List<ValidationResult> validation, SettingManager settings, ParameterMap docParameterMap, string sht, Element e, [Localizable(false)] string rootParamName, ref List<string> errorParams, string defaultOverride = "", bool overrideZero = true, bool overrideNegative = false)
        {
            var rslt = ExportValueUtilities.GetExportParameterValue(e, rootParamName, docParameterMap, settings, ref errorParams, defaultOverride, overrideZero, overrideNegative);
            // A non-empty value returns at once. Only empty values are recorded as a validation
            // problem.
            if (!string.IsNullOrEmpty(rslt)) return rslt;
            var msg = string.Format(CobieResources.Validation_Export_RequiredParameterNotSet, rootParamName);
            // Validation entries are shared per message and sheet. Each new empty element adds its
            // id to the same entry instead of creating another row.
            var valRslt = validation.FirstOrDefault(x => x.Message == msg && x.COBieSheet == sht);
            if (valRslt == null)
            {
                valRslt = new ValidationResult { Message = msg, COBieSheet = sht };
                validation.Add(valRslt);
            }
            // An element id is recorded once per entry even if the same parameter is read for it
            // again.
            if (!valRslt.RelatedElements.Contains(e.Id.GetIdNumericValue()))
                valRslt.RelatedElements.Add(e.Id.GetIdNumericValue()); //Capture all related elements
            // An empty string is returned, so callers skip the name in duplicate detection but
            // still write the row.
            return rslt;
        }
        /// <summary>Sets the attributes for a given element.</summary>
        /// <param name="e">The element to take attributes of</param>
        /// <param name="refSheet">Sheet name as a reference</param>
        /// <param name="settings">SettingManager</param>
        /// <param name="docParameterMap">Parameter Task map for the current document</param>
        /// <param name="pType">Is the parameter type or instance (to offset project/level/etc)</param>
        /// <param name="errorParams">Reference to a list of params that are missing (for validation)</param>
        private void SetAttributes(Element e, [Localizable(false)] string refSheet, SettingManager settings, ParameterMap docParameterMap, ParameterTypes pType, ref List<string> errorParams)
        {
            //Get each exportable parameter
            var bic = e.Category.Id.GetIdNumericValue().GetBuiltInCategoryObject();

            var pars = GetExportableParams(settings, bic, pType);
            // A null list means no attribute settings exist for this category and parameter kind,
            // so nothing is added.
            if (pars == null) return; // Not exporting any attributes

            foreach (var par in pars)
            {
                var p = e.LookupParameter(par);
                // Parameters not present on this element are skipped without an error.
                if (p == null) continue;
                //Lookup the element type
                string odmName;
                // RowName links the attribute to its owning row, so it must use the same name
                // parameter as that element's sheet. Room and Space share the Space name.
                switch (e)
                {
                    case ProjectInfo _:
                        odmName = "COBie.Facility.Name";
                        break;
                    case Level _:
                        odmName = "COBie.Floor.Name";
                        break;
                    case Room _:
                    case Space _:
                        odmName = "COBie.Space.Name";
                        break;
                    case MEPSystem _:
                        odmName = "COBie.System.Name";
                        break;
                    case ElementType _:
                        odmName = "COBie.Type.Name";
                        break;
                    default:
                        odmName = "COBie.Component.Name";
                        break;
                }

                //Exception is if the storage type is element Id then it must be the Type Id.  Then translate it, otherwise export the value as normal.
                string exportVal = null;
                // Only the "Type Id" parameter with element-id storage is written as the raw id
                // string. Every other parameter, including other element-id parameters, goes
                // through the shared value formatter below.
                if (p.StorageType == StorageType.ElementId && par == "Type Id")
                {
                    exportVal = p.AsElementId().GetIdStringValue();
                }
                // This runs only when the Type Id branch above set nothing, so a Type Id value is
                // never reformatted.
                exportVal ??= UtilityRevit.GetParamValue(settings, p, true, false, string.Empty, ref errorParams);

                var exportObject = new ExportObjectModel(
                    new Dictionary<ColumnTypes, string>
                    {
                        {ColumnTypes.Name, p.Definition.Name},
                        {ColumnTypes.CreatedBy, ExportValueUtilities.GetExportParameterValue(e, pType == ParameterTypes.Instance ? "COBie.CreatedBy" : "COBie.Type.CreatedBy", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.CreatedOn, ExportValueUtilities.GetExportParameterValue(e, pType == ParameterTypes.Instance ? "COBie.CreatedOn" : "COBie.Type.CreatedOn", docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.Category, CobieResources.Label_Approved}, //COBie Default
                        {ColumnTypes.SheetName, refSheet},
                        {ColumnTypes.RowName, ExportValueUtilities.GetExportParameterValue(e, odmName, docParameterMap, settings, ref errorParams)},
                        {ColumnTypes.Value, exportVal},
                        {ColumnTypes.Unit, GetUnitString(p, settings)},
                        {ColumnTypes.ExtSystem, _revitInfo},
                        {ColumnTypes.ExtObject, typeof(Parameter).ToString()},
                        {ColumnTypes.ExternalId, p.Id.GetIdStringValue()},
                        {ColumnTypes.Description, string.Empty},
                        {ColumnTypes.AllowedValues, string.Empty}
                    });
                //Add object to collection
                _attributeSheet.ExportObjects.Add(exportObject);
            }
        }

        /// <summary>Sets the cooridantes for a given element</summary>
        /// <param name="e">The element to take coordinates of</param>
        /// <param name="elemName">Element name (not does not override e's name parameter).  This is used to index the cooridantes to their attributed element.</param>
        /// <param name="refSheet">Sheet name as a reference</param>
        /// <param name="settings">SettingManager</param>
        /// <param name="docParameterMap">The task parameter map</param>
        /// <param name="errorParams">Refernce to list of params that have more mapping errors than other forms of redundency in export.</param>
        private void SetCoordinates(Element e, string elemName, string refSheet, SettingManager settings, ParameterMap docParameterMap, ref List<string> errorParams)
        {
            var setting = settings;  //Can be used to determine what unit stype should be used
            BoundingBoxXYZ bounds = null;
            XYZ p = null;
            XYZ p2 = null;
            double? ang = null;

            switch (e)
            {
                case Level level:
                {
                    //Combine the bounding boxes of all elements on the level
                    var levelFilter = new ElementLevelFilter(level.Id);
                    double? minX = null, minY = null, minZ = null, maxX = null, maxY = null, maxZ = null;
                    foreach (var levelEle in new FilteredElementCollector(e.Document).WhereElementIsNotElementType().WherePasses(levelFilter))
                    {
                        try
                        {
                            // A failing element is logged and skipped, so one bad element does not
                            // stop the level's coordinates.
                            var eleBox = levelEle.get_BoundingBox(null);
                            if (eleBox == null) continue;
                            // Each axis is widened independently, so the result encloses every
                            // element box on the level.
                            if (minX == null || eleBox.Min.X < minX) minX = eleBox.Min.X;
                            if (minY == null || eleBox.Min.Y < minY) minY = eleBox.Min.Y;
                            if (minZ == null || eleBox.Min.Z < minZ) minZ = eleBox.Min.Z;
                            if (maxX == null || eleBox.Max.X > maxX) maxX = eleBox.Max.X;
                            if (maxY == null || eleBox.Max.Y > maxY) maxY = eleBox.Max.Y;
                            if (maxZ == null || eleBox.Max.Z > maxZ) maxZ = eleBox.Max.Z;
                        }
                        catch (Exception ex)
                        {
                            SharedData.Log.AddLine($"Exception analyzing bounding box: {ex}", true, "SetCoordinates");
                        }
                    }

                    var levelBox = new BoundingBoxXYZ
                    {
                        Min = new XYZ(Convert.ToDouble(minX), Convert.ToDouble(minY), Convert.ToDouble(minZ)),
                        Max = new XYZ(Convert.ToDouble(maxX), Convert.ToDouble(maxY), Convert.ToDouble(maxZ))
                    };
                    if (setting.FloorsByBoundingBox)
                        bounds = levelBox;
                    else
                        p = GetBoundingBoxCenter(levelBox, level.Elevation);
                    break;
                }
                case Room room:
                    if (setting.RoomsByBoundingBox)
                    {
                        //Unplaced or unbounded rooms have no usable shell
                        if (room.LevelId == ElementId.InvalidElementId || Math.Abs(room.Area) < 0.0001)
                        {
                            ExportPoint(e, elemName, null, elemName + CobieResources.Label_BoundingBoxTag_LowerLeft, docParameterMap, settings, CobieResources.Label_BoundingBoxCorner_LowerLeft, null, refSheet, ref errorParams);
                            ExportPoint(e, elemName, null, elemName + CobieResources.Label_BoundingBoxTag_UpperRight, docParameterMap, settings, CobieResources.Label_BoundingBoxCorner_UpperRight, null, refSheet, ref errorParams);
                        }
                        else
                        {
                            bounds = room.ClosedShell.GetBoundingBox();
                        }
                    }
                    else if (room.Location is LocationPoint roomPoint)
                    {
                        p = roomPoint.Point;
                    }
                    else
                    {
                        // There is no location point, so one point row with blank coordinates
                        // keeps the element represented on the coordinate sheet.
                        ExportPoint(e, elemName, null, elemName + CobieResources.Label_PointTag, docParameterMap, settings, CobieResources.Label_Point, null, refSheet, ref errorParams);
                    }
                    break;
                case Space space:
                    if (setting.SpacesByBoundingBox)
                    {
                        //Unplaced or unbounded spaces have no usable shell
                        if (space.LevelId == ElementId.InvalidElementId || Math.Abs(space.Area) < 0.0001)
                        {
                            ExportPoint(e, elemName, null, elemName + CobieResources.Label_BoundingBoxTag_LowerLeft, docParameterMap, settings, CobieResources.Label_BoundingBoxCorner_LowerLeft, null, refSheet, ref errorParams);
                            ExportPoint(e, elemName, null, elemName + CobieResources.Label_BoundingBoxTag_UpperRight, docParameterMap, settings, CobieResources.Label_BoundingBoxCorner_UpperRight, null, refSheet, ref errorParams);
                        }
                        else
                        {
                            bounds = space.ClosedShell.GetBoundingBox();
                        }
                    }
                    else if (space.Location is LocationPoint spacePoint)
                    {
                        p = spacePoint.Point;
                    }
                    else
                    {
                        ExportPoint(e, elemName, null, elemName + CobieResources.Label_PointTag, docParameterMap, settings, CobieResources.Label_Point, null, refSheet, ref errorParams);
                    }
                    break;
                default:
                    if (setting.FamilyByBoundingBox)
                    {
                        bounds = e.get_BoundingBox(null);
                    }
                    else
                    {
                        switch (e.Location)
                        {
                            case LocationPoint locPoint:
                                p = locPoint.Point;
                                // If reading the rotation fails, it is logged and ang stays null,
                                // so the point row is written with rotation "0".
                                try
                                {
                                    ang = locPoint.Rotation;
                                }
                                catch (Exception ex)
                                {
                                    SharedData.Log.AddLine($"Exception getting rotation from location point: {ex}", true, "SetCoordinates");
                                }
                                break;
                            case LocationCurve locCurve:
                                // Curve-based elements export both end points as two line rows
                                // instead of a single point.
                                p = locCurve.Curve.GetEndPoint(0);
                                p2 = locCurve.Curve.GetEndPoint(1);
                                break;
                            default:
                                var eleBounds = e.get_BoundingBox(null);
                                // With no location and no bounding box, a blank point row is still
                                // written.
                                if (eleBounds == null)
                                    ExportPoint(e, elemName, null, elemName + CobieResources.Label_PointTag, docParameterMap, settings, CobieResources.Label_Point, null, refSheet, ref errorParams);
                                else
                                    p = GetBoundingBoxCenter(eleBounds);
                                break;
                        }
                    }
                    break;
            }

            if (p != null)
            {
                // A single point carries the rotation. The first end of a line gets no rotation.
                if (p2 == null)
                    ExportPoint(e, elemName, p, elemName + CobieResources.Label_PointTag, docParameterMap, settings, CobieResources.Label_Point, ang, refSheet, ref errorParams);
                else
                    ExportPoint(e, elemName, p, elemName + CobieResources.Label_LineTag_EndOne, docParameterMap, settings, CobieResources.Label_LineEnd_One, null, refSheet, ref errorParams);
            }

            if (p2 != null)
            {
                ExportPoint(e, elemName, p2, elemName + CobieResources.Label_LineTag_EndTwo, docParameterMap, settings, CobieResources.Label_LineEnd_Two, null, refSheet, ref errorParams);
            }

            // Bounding box mode writes two rows, the lower-left (Min) and upper-right (Max)
            // corners.
            if (bounds != null)
            {
                ExportPoint(e, elemName, bounds.Min, elemName + CobieResources.Label_BoundingBoxTag_LowerLeft, docParameterMap, settings, CobieResources.Label_BoundingBoxCorner_LowerLeft, null, refSheet, ref errorParams);
                ExportPoint(e, elemName, bounds.Max, elemName + CobieResources.Label_BoundingBoxTag_UpperRight, docParameterMap, settings, CobieResources.Label_BoundingBoxCorner_UpperRight, null, refSheet, ref errorParams);
            }
        }

        /// <summary>Adds a point row to the coordinate sheet</summary>
        /// <param name="e">The element the point belongs to</param>
        /// <param name="elemName">Name of the element the point belongs to</param>
        /// <param name="expPoint">The point to export (blank coordinates when null)</param>
        /// <param name="ptName">Name of the point row</param>
        /// <param name="docParameterMap">The task parameter map</param>
        /// <param name="settings">SettingManager</param>
        /// <param name="category">Category of the point</param>
        /// <param name="rotation">Rotation of the point, if any</param>
        /// <param name="refSheet">Sheet name as a reference</param>
        /// <param name="errorParams">Reference to a list of params that are missing (for validation)</param>
        private void ExportPoint(Element e, string elemName, XYZ expPoint, string ptName, ParameterMap docParameterMap, SettingManager settings, string category, double? rotation, string refSheet, ref List<string> errorParams)
        {
            var exportObject = new ExportObjectModel(
                new Dictionary<ColumnTypes, string>
                {
                    {ColumnTypes.Name, ptName},
                    {ColumnTypes.CreatedBy, ExportValueUtilities.GetExportParameterValue(e, "COBie.CreatedBy", docParameterMap, settings, ref errorParams, CobieResources.DefaultText_NA)},
                    {ColumnTypes.CreatedOn, ExportValueUtilities.GetExportParameterValue(e, "COBie.CreatedOn", docParameterMap, settings, ref errorParams, CobieResources.DefaultText_NA)},
                    {ColumnTypes.Category, category},
                    {ColumnTypes.SheetName, refSheet},
                    {ColumnTypes.RowName, elemName},
                    {ColumnTypes.ExtSystem, _revitInfo},
                    {ColumnTypes.ExtObject, typeof(XYZ).ToString()},
                    {ColumnTypes.ExternalId, typeof(XYZ).ToString()},
                    {ColumnTypes.ElevationalRotation, "0"},
                    {ColumnTypes.YawRotation, "0"},
                    {ColumnTypes.CoordinateXAxis, expPoint == null ? string.Empty : UtilityRevit.GetConvertedUnit(UnitTypes.Linear, Math.Round(expPoint.X, 5), e.Document, settings).ToString(CultureInfo.InvariantCulture)},
                    {ColumnTypes.CoordinateYAxis, expPoint == null ? string.Empty : UtilityRevit.GetConvertedUnit(UnitTypes.Linear, Math.Round(expPoint.Y, 5), e.Document, settings).ToString(CultureInfo.InvariantCulture)},
                    {ColumnTypes.CoordinateZAxis, expPoint == null ? string.Empty : UtilityRevit.GetConvertedUnit(UnitTypes.Linear, Math.Round(expPoint.Z, 5), e.Document, settings).ToString(CultureInfo.InvariantCulture)},
                    {ColumnTypes.ClockwiseRotation, rotation == null ? "0" : Math.Round(Convert.ToDouble(rotation), 5).ToString(CultureInfo.InvariantCulture)}
                });
            //Add object to collection
            _coordinateSheet.ExportObjects.Add(exportObject);
        }

        /// <summary>Returns the uom used by this prameter</summary>
        /// <param name="p">The parameter in question</param>
        /// <param name="settings">Setting Manager used to control certain behavior.</param>
        private string GetUnitString(Parameter p, SettingManager settings)
        {
            var doc = p.Element.Document;
            var unts = doc.GetUnits();
            ForgeTypeId ut;
            var dType = p.Definition.GetDataType();
            if (dType.TypeId == SpecTypeId.Area.TypeId)
            {
                // Any chosen area unit other than Assigned is reported by its enum name. Only
                // Assigned reads the document's format.
                if (settings.Area != AreaUnit.Default) return settings.Area.ToString();
                ut = SpecTypeId.Area;
            }
            else if (dType.TypeId == SpecTypeId.Volume.TypeId)
            {
                switch (settings.Volume)
                {
                    case VolumeUnit.Default:
                        ut = SpecTypeId.Volume;
                        break;
                    case VolumeUnit.CubicFeet:
                        return CobieResources.Label_Unit_Volume_CuFt;
                    case VolumeUnit.CubicMeter:
                        return CobieResources.Label_Unit_Volume_CuMeter;
                    default:
                        // Volume units without a resource label are shown by splitting the enum
                        // name at capital letters.
                        return SharedData.ExpandByCapitals(settings.Volume.ToString());
                }
            }
            else if (dType.TypeId == SpecTypeId.Length.TypeId)
            {
                switch (settings.Linear)
                {
                    case LinearUnit.Default:
                        ut = SpecTypeId.Length;
                        break;
                    case LinearUnit.Inch:
                        return CobieResources.Label_Unit_Linear_Inch;
                    case LinearUnit.Foot:
                        return CobieResources.Label_Unit_Linear_Foot;
                    case LinearUnit.mm:
                        return CobieResources.Label_Unit_Linear_MM;
                    case LinearUnit.meter:
                        return CobieResources.Label_Unit_Linear_Meter;
                    default:
                        // Linear units without a resource label are shown by splitting the enum
                        // name at capital letters.
                        return SharedData.ExpandByCapitals(settings.Linear.ToString());
                }
            }
            else
            {
                ut = p.Definition.GetDataType();
            }
            try
            {
                // Types without format options make the lookup throw. The attribute then gets an
                // empty unit instead of failing the export.
                return GetDefaultUnitDisplay(ut, unts);
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns UOM string value for unit display-able units
        /// </summary>
        /// <param name="ut">The UnitType</param>
        /// <param name="un">The Document Unit</param>
        private string GetDefaultUnitDisplay(ForgeTypeId ut, Units un)
        {
            var fOpt = un.GetFormatOptions(ut);
            var uTypeId = fOpt.GetUnitTypeId();
            // Feet and fractional inches has no single symbol, so the unit is reported as feet.
            // "ft" is the fallback when feet has no symbol.
            if (uTypeId.TypeId == UnitTypeId.FeetFractionalInches.TypeId)
            {
                fOpt = new FormatOptions(UnitTypeId.Feet);
                if (!fOpt.GetSymbolTypeId().Empty())
                    return LabelUtils.GetLabelForSymbol(fOpt.GetSymbolTypeId());
                return "ft";
            }
            // A unit that can have a symbol but has none set is reported as not applicable, the
            // same as units that cannot have symbols.
            if (fOpt.CanHaveSymbol())
            {
                if (!fOpt.GetSymbolTypeId().Empty())
                    return LabelUtils.GetLabelForSymbol(fOpt.GetSymbolTypeId());
                return CobieResources.DefaultText_NA;
            }
            return CobieResources.DefaultText_NA;
        }
        /// <summary>Gets the Space name from a space data object</summary>
        /// <param name="revDoc">The revit document to operate on</param>
        /// <param name="sd">The SpaceData (revit id and industry foundation classes ids)</param>
        /// <param name="docParameterMap">The task parameter map</param>
        /// <param name="settings">The setting manager controlling behavior</param>
        /// <param name="errorParams">List of errors encountered while mapping parameters.</param>
        private string GetExportFromSpaceData(Document revDoc, SpaceData sd, ParameterMap docParameterMap, SettingManager settings, ref List<string> errorParams)
        {
            var ele = revDoc.GetElement(sd.ID);
            // A space id that no longer resolves in this document gives an empty name instead of
            // failing the zone row.
            return ele == null ? string.Empty : ExportValueUtilities.GetExportParameterValue(ele, "COBie.Space.Name", docParameterMap, settings, ref errorParams);
        }

        private XYZ GetBoundingBoxCenter(BoundingBoxXYZ box, double? zOverride = null)
        {
            // The z coordinate is overridden in this instance for level instances for reporting the level elevation - should be relative height.
            var x = box.Max.X - ((box.Max.X - box.Min.X) / 2);
            var y = box.Max.Y - ((box.Max.Y - box.Min.Y) / 2);
            var z = box.Max.Z - ((box.Max.Z - box.Min.Z) / 2);
            // When given, zOverride replaces the computed Z, for example with a level elevation.
            if (zOverride != null) z = Convert.ToDouble(zOverride);
            return new XYZ(x, y, z);
        }

        #region Helper Methods
        /// <summary>Returns the IFC class for a given element based on its parameter, or the default Revit element category if the IfcExportAs parameter is not defined.</summary>
        /// <param name="e">Element to look for</param>
        private string GetIfcClass(Element e)
        {
            if (e == null) throw new ArgumentNullException(nameof(e));
            // A non-blank string IfcExportAs parameter on the element always wins over the
            // category map.
            var p = ExportValueUtilities.FindBestParameterCaseInsensitive(e, "IfcExportAs");
            if (p != null && p.StorageType == StorageType.String && !string.IsNullOrWhiteSpace(p.AsString()))
                return p.AsString();

            // The map is loaded once and cached statically. A null result is not cached, so
            // loading is retried.
            _ifcClassMap ??= GetIfcMap();
            // The map is consulted only for built-in categories. Custom category ids are not in
            // the enum and cannot be keys.
            if (_ifcClassMap != null && e.Category != null && e.Category.Id.GetIdNumericValue().IsBuiltInCategoryDefined() && _ifcClassMap.ContainsKey(e.Category.Id.GetIdNumericValue().GetBuiltInCategoryObject())) return _ifcClassMap[e.Category.Id.GetIdNumericValue().GetBuiltInCategoryObject()];
            // The last fallback is the category name, and if there is no category, the .NET type
            // name of the element.
            return !string.IsNullOrEmpty(e.Category?.Name) ? e.Category.Name : e.GetType().ToString();
        }
        /// <summary>Gets an IFC csv map</summary>
        /// <remarks>
        /// Key is Revit category, Value is expected ODM name for that category
        /// </remarks>
        private static Dictionary<BuiltInCategory, string> GetIfcMap()
        {
            var dirPathResources = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? throw new InvalidOperationException("Failed to get executing directory");
            var fPath = Path.Combine(dirPathResources, "Resources", "IfcClassMap.csv");
            try
            {
                // A missing file yields null rather than an empty map, so the lookup in
                // GetIfcClass is tried again on the next call.
                if (!File.Exists(fPath)) return null;
                var ret = new Dictionary<BuiltInCategory, string>();
                // Blank lines, lines made only of commas, and lines starting with '#' are skipped.
                foreach (var line in File.ReadLines(fPath).Where(x => !string.IsNullOrEmpty(x) && !string.IsNullOrEmpty(x.Trim(',')) && x[0] != '#'))
                {
                    var lSplit = line.Split(',');
                    // A row needs at least three fields. Column 0 must parse as a BuiltInCategory
                    // name, and column 2 is the IFC class. Column 1 is ignored.
                    if (lSplit.Length <= 2 || !Enum.TryParse(lSplit[0], out BuiltInCategory v)) continue;
                    // A category listed twice makes Add throw. The catch below then discards the
                    // whole map and returns null.
                    ret.Add(v, lSplit[2]);
                }
                return ret;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>Gets exportable parameters for a given Category and Setting Manager</summary>
        /// <param name="stgs">Setting Manager to work with</param>
        /// <param name="bic">BuiltInCategory</param>
        /// <param name="pType">Parameter Type</param>
        private List<string> GetExportableParams(SettingManager stgs, BuiltInCategory bic, ParameterTypes pType)
        {
            var cpd = stgs.Attributes.FirstOrDefault(x => x.BicId == bic.GetBicNumericValue());
            var pl = cpd?.ParamLists.FirstOrDefault(x => x.ParamType == pType);
            return pl?.Params.Where(x => x.IsChecked).Select(x => x.ParamName).ToList();
        }
        #endregion

        #region Export Helpers
        /// <summary>
        /// Builds one duplicate-name entry for a name and every element id that shares it.
        /// </summary>
        private ValidationResult GetValidationResult(KeyValuePair<string, List<ElementId>> kv, string sheetName)
        {
            return new ValidationResult
            {
                Message = string.Format(CobieResources.Validation_Export_NameDuplication, kv.Key),
                RelatedElements = kv.Value.Select(x => x.Value).ToList(),
                COBieSheet = sheetName
            };
        }
        /// <summary>
        /// Selects the elements of a validation entry in the host document kept by Execute.
        /// </summary>
        private void Dlg_ShowElements(ValidationResult result)
        {
            //Show all warning related elements as selected (not just warnings)
            SharedRevit.ShowElements(_revitDoc, result.RelatedElements);
        }
        #endregion
        #endregion
    }
}
