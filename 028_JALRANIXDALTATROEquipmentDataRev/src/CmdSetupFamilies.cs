using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.EquipmentData.API;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.API.Localization;
using JALRANIX.DALTATRO.EquipmentData.API.Services.Implementation;
using JALRANIX.DALTATRO.EquipmentData.Core.UI.Execute;
using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Execute;
using JALRANIX.DALTATRO.EquipmentData.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation;
using static JALRANIX.DALTATRO.StandardizedData.API.Utility;
using JALRANIX.DALTATRO.StandardizedData.Core;
using JALRANIX.DALTATRO.StandardizedData.Core.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;
using DALTATRO.Common.RevitAPI;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Linq;
using System.Windows.Interop;

namespace JALRANIX.DALTATRO.EquipmentData.Revit
{
    [Transaction(TransactionMode.Manual)]
    public class CmdSetupFamilies : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // DI als Transient initialisieren, da es pro Lauf neue Instanzen sein sollen
            const int equipmentDataDocumentVersion = 2026;
            
            // A new converter is assigned to the shared container on every run, replacing the
            // instance left by any earlier run.
            ServiceContainer.UnitConverter = new UnitConverter();
            var configServicePublic = new ConfigurationService();
            var classificationService = new ClassificationSystemService();
            var fileDownloader = new FileDownloader();
            var excelFileService = new ExcelFileService();
            // The XSManager repository is created once here and shared with the path repository,
            // so both work on the same instance.
            var xsManagerRepository = new XSManagerRepository(); // XSManager kann nur so initialisert werden
            var recentService = new RecentFileService("ED", null); // (ED == Equipment Data)
            var notifyService = new NotifyService();
            var settings = ServiceContainer.SettingService.GetSettings().EquipmentData;
            var familyTypeService = new FamilyTypeService(commandData.Application.Application);
            var listValueLocalizer = new ListValueLocalizer();
            var revitParameterTypeService = new RevitParameterTypeService();
            // The global:: prefix picks the DALTATRO.Common.RevitAPI implementations, because a
            // name under JALRANIX.DALTATRO could otherwise resolve to a different type with the same
            // name.
            var displayUnitService = new global::DALTATRO.Common.RevitAPI.Services.Implementation.DisplayUnitService(revitParameterTypeService);
            var sharedParameterService = new global::DALTATRO.Common.RevitAPI.Services.Implementation.SharedParameterService(
                commandData.Application.Application, revitParameterTypeService, equipmentDataDocumentVersion);
            var parameterGroupService = new RevitParameterGroupService(listValueLocalizer);
            var sharedParameterBindingService = new global::DALTATRO.Common.RevitAPI.Services.Implementation.SharedParameterBindingService(equipmentDataDocumentVersion, parameterGroupService);

            var familySetupService = new FamilySetupService(commandData.Application.Application, sharedParameterBindingService);
            var localCacheService = new LocalCacheService(fileDownloader);
            var classificationDatabaseService = new ClassificationDatabaseService(new DbPublicDataService(configServicePublic));
            var groupExtractor = new SystemExtractor(classificationService);
            var downloadService = new DownloadService(localCacheService);

            // Dieses Programm kann entweder innerhalb jedes beliebigen Dokuments gestartet werden, 
            // oder wenn in keinem Dokument gestartet, kann man nach der Datei, für die man ein Setup durchführen möchte auswählen.
            // Wird die einfache PathRepository falls keine Datei geöffnet ist verwendet (respektive eine leere Pfadangabe).
            IGenericValueRepository pathRepository;
            // The empty repository is used when no document is open. Any open document, family or
            // project, gets the extensible repository, which stores values in that document.
            if (commandData.Application.ActiveUIDocument == null)
                pathRepository = new DBPathRepositoryEmpty();
            else
                pathRepository = new DBPathRepositoryExtensible(commandData.Application.ActiveUIDocument.Document, SoftwareTitles.EquipmentData, xsManagerRepository);

            // Die Translater übersetzt von der Codierung eines Parameter, wie es in der Daten-Datenbank gespeichert ist in eine Struktur, die im Konfigurations-Dokument verwendet werden kann.
            var configurationTranslator = new ConfigurationTranslatorXml(sharedParameterService, classificationDatabaseService, groupExtractor, localCacheService, excelFileService, parameterGroupService);

            // Das Repository speichert und hält die aktuell verarbeitete Konfigurations-Datei im Speicher
            var configRepository = new ConfigurationRepository(configurationTranslator);
            // Wenn man neue Parameter anlegen kann, so dürfen noch nicht alle vorhanden Werte angezeigt werden, so dass Änderungen möglich sind.
            var setupVM = new SetupVM(string.Empty, notifyService, classificationDatabaseService, settings, new RecentFileService("CM"), configServicePublic, downloadService, canSearch: true, canImport: true);
            var classificationVM = new ClassificationDatabaseSelectionVM(setupVM, classificationDatabaseService, EquipmentDataResources.Label_CreateConfiguration);
            var infoService = new ConfigInfoService<EquipmentDataConfig>(configRepository, "ED");
            var configServiceLocal = new ConfigurationServiceLocal(settings.LocalDbFolders, infoService);

            // Wenn das Command innerhalb eines Familiendokuments ausgeführt wird, kann der Pfad bestimmt werden.
            var activeDB = commandData.Application.ActiveUIDocument != null && commandData.Application.ActiveUIDocument.Document.IsFamilyDocument ? pathRepository.GetStoredValue() : null;

            // Haupt-Dialog
            var vm = new FamilySetupVM(familyTypeService, configServicePublic, configServiceLocal, recentService, settings,
                configRepository, localCacheService, excelFileService, groupExtractor, infoService, downloadService, ServiceManagerStandardizedData.ManagerService, activeDB);

            // Wenn die Anwendung innerhalb eines Familiendokuments ausgeführt wird, so wird diese für die aktuell zu bearbeitende Familie verwendet
            if (commandData.Application.ActiveUIDocument != null)
            {
                var doc = commandData.Application.ActiveUIDocument.Document;
                if (doc.IsFamilyDocument && !string.IsNullOrEmpty(doc.PathName))
                {
                    // A family document is preselected only when it has been saved, because an
                    // unsaved family has an empty PathName and no file to process. The family is
                    // named after its file; the fallback text is used only if that name is null.
                    vm.FamilySelection.Families.Add(new FamilyData(doc.PathName, System.IO.Path.GetFileNameWithoutExtension(doc.PathName) ?? EquipmentDataResources.Default_UnsavedFamily));
                }
            }

            // CategoryIdMap is filled only once per session, on the first run where it is empty;
            // later runs reuse it. Building it needs a document, so without an open document a
            // temporary project document is created for this step.
            if (CategoryIdMap.Count == 0)
            {
                bool disposeDoc = commandData.Application.ActiveUIDocument == null;
                // When no document is open, a new imperial project document stands in only to read
                // category ids; it is closed again below without saving, so nothing remains open
                // in the application.
                var doc = commandData.Application.ActiveUIDocument?.Document ?? commandData.Application.Application.NewProjectDocument(UnitSystem.Imperial);
                foreach (var i in RevitUtilities.CreateCategoryIdMap(doc))
                    CategoryIdMap.Add(i.Key, i.Value);
                // Only the temporary document is closed; an active user document must stay open,
                // which disposeDoc guarantees.
                if (disposeDoc) 
                    doc.Close(false);
            }

            // Dialog erzeugen
            Wnd_Setup wnd = new(vm);
            // Setting the owner to the main window handle keeps the WPF dialog in front of and
            // modal to the host application instead of behind it.
            new WindowInteropHelper(wnd).Owner = commandData.Application.MainWindowHandle;

            // Callback einrichten, um die Konfiguration zu starten (kann erst nach Erstellung des Dialogen eingebunden werden. Würde es bereits nach Erstellung des VM, so würde der Setup-Dialog im Background erstellt werden.
            vm.StartConfigure += () =>
            {
                // Nachdem man klickt muss man den ursprünglichen Dialog schliessen. Der CmdConfigure öffnet diesen erneut als ModalDialog
                wnd.Close();
                CmdCreateConfig.DoConfigure(commandData.Application, configServicePublic, configServiceLocal, recentService, settings, sharedParameterService,
                    classificationVM, localCacheService, excelFileService, groupExtractor, configRepository, pathRepository, parameterGroupService, infoService, displayUnitService, downloadService, activeDB);
            };

            // Any result other than true, including closing the window and the StartConfigure path
            // that closes it, ends the command as Cancelled before any family is touched.
            if (wnd.ShowDialog() != true) return Result.Cancelled;

            Dlg_Progress progressDialog = null;
            try
            {
                // Jetzt mit den konfigurierten Werten die Parameter vorbereiten.
                progressDialog = new Dlg_Progress(string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_ED_Short));
                // The handler is attached before ProcessFamilies runs, so every progress report
                // from processing reaches the dialog.
                familySetupService.ProgressChanged += (percent, description) =>
                {
                    progressDialog.UpdateProgress(percent, description);
                };
                progressDialog.Show();

                // These checks run after the progress dialog is shown; the exception they throw is
                // reported by the catch below and the command returns Failed.
                if (vm.CurrentConfig == null)
                    throw new InvalidOperationException(EquipmentDataResources.Error_ConfigNotSelected);

                if (vm.ValueSelection.System == null)
                    throw new InvalidOperationException(EquipmentDataResources.Error_NoSystemSet);

                // Failures of single families do not abort the run; they are collected in
                // failuredFamilies and reported together afterwards, so a run can succeed with
                // some families failed.
                familySetupService.ProcessFamilies(vm.FamilySelection.Families, vm.CurrentConfig, vm.ValueSelection.System.SelectedValue, vm.OtherParametersSettings.ParameterSettings, out var failuredFamilies);
                // The progress dialog is closed here; if an exception is thrown above, the catch
                // block closes it.
                progressDialog.Close();

                if (failuredFamilies.Any())
                {
                    // One line is written per failed family in the form "name - message". The
                    // command still returns Succeeded.
                    AutodeskMessagebox.Show(CommonResources.Application_Title_ED_Short, EquipmentDataResources.Error_FamilyProcessingFailed_Title,
                        string.Format(EquipmentDataResources.Error_FamilyProcessingFailed_Description, string.Join("\\n", 
                        failuredFamilies.Select(x => $"{x.Key.Name} - {x.Value.Message}"))),
                        AutodeskMessagebox.AutodeskMessageboxImages.Error, null, AutodeskMessagebox.AutodeskMessageboxResults.Ok, AutodeskMessagebox.AutodeskMessageboxResults.Ok);
                }
            }
            catch (Exception ex)
            {
                progressDialog?.Close();
                // Every other error, including a missing configuration or system, is shown with
                // its message and ends the command as Failed.
                AutodeskMessagebox.Show(CommonResources.Application_Title_ED_Short, EquipmentDataResources.Error_FamilySetupFailed_Title,
                    string.Format(EquipmentDataResources.Error_FamilySetupFailed_Description, ex.Message), AutodeskMessagebox.AutodeskMessageboxImages.Information, null,
                    AutodeskMessagebox.AutodeskMessageboxResults.Ok, AutodeskMessagebox.AutodeskMessageboxResults.Ok);
                return Result.Failed;
            }

            return Result.Succeeded;
        }
    }

}
