using System;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.Core;
using DALTATRO.Common.RevitAPI;
using DALTATRO.Common.RevitAPI.Services;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.API.Localization;
using JALRANIX.DALTATRO.EquipmentData.API.Services;
using JALRANIX.DALTATRO.EquipmentData.API.Services.Implementation;
using JALRANIX.DALTATRO.EquipmentData.Core.UI.Configure;
using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure;
using JALRANIX.DALTATRO.EquipmentData.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation;
using static JALRANIX.DALTATRO.StandardizedData.API.Utility;
using JALRANIX.DALTATRO.StandardizedData.Core;
using JALRANIX.DALTATRO.StandardizedData.Core.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;
using static JALRANIX.DALTATRO.Common.Core.AutodeskMessagebox;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;

using System.Windows;
using System.Windows.Interop;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Win32;

namespace JALRANIX.DALTATRO.EquipmentData.Revit
{
    [Transaction(TransactionMode.Manual)]
    public class CmdCreateConfig : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
#if R2027_OR_GREATER
            int product = 2027;
#elif R2026_OR_GREATER
            int product = 2026;
#elif R2025_OR_GREATER
            int product = 2025;
#elif R2024_OR_GREATER
            int product = 2024;
#else
            int product = -1;
#endif

            //Service init
            ServiceContainer.UnitConverter = new UnitConverter();
            ConfigurationService configServicePublic = new ConfigurationService();
            NotifyService notifyService = new NotifyService();
            FileDownloader fileDownloader = new FileDownloader();
            SettingsEquipmentData settings = ServiceContainer.SettingService.GetSettings().EquipmentData;
            RecentFileService recent = new RecentFileService("ED", null);
            ExcelFileService excelFileService = new ExcelFileService();
            ClassificationSystemService classificationSystemService = new ClassificationSystemService();
            XSManagerRepository revitXSManager = new XSManagerRepository();
            ListValueLocalizer listValueLocalizer = new ListValueLocalizer();
            RevitParameterTypeService revitParameterTypeService = new RevitParameterTypeService();
            DisplayUnitService displayUnitService = new DisplayUnitService(revitParameterTypeService);
            SharedParameterService sharedParameterService = new SharedParameterService(commandData.Application.Application, revitParameterTypeService, product);
            RevitParameterGroupService parameterGroupService = new RevitParameterGroupService(listValueLocalizer);
            DbPublicDataService dbPublicDataService = new DbPublicDataService(configServicePublic);
            ClassificationDatabaseService classificationDatabaseService = new ClassificationDatabaseService(dbPublicDataService);
            LocalCacheService localCacheService = new LocalCacheService(fileDownloader);
            SystemExtractor extractManager = new SystemExtractor(classificationSystemService);
            DownloadService downloadService = new DownloadService(localCacheService);
            IGenericValueRepository pathRepository = commandData.Application.ActiveUIDocument == null
                ? new DBPathRepositoryEmpty()
                : new DBPathRepositoryExtensible(commandData.Application.ActiveUIDocument.Document, SoftwareTitles.EquipmentDataBIM360, revitXSManager);
            ClassificationDatabaseSelectionVM databaseVM = new ClassificationDatabaseSelectionVM(new SetupVM(string.Empty, notifyService, classificationDatabaseService, settings, new RecentFileService("CM", null), configServicePublic, downloadService, true, true), classificationDatabaseService, EquipmentDataResources.Label_CreateConfiguration);
            ConfigurationRepository configRepository = new ConfigurationRepository(new ConfigurationTranslatorXml(sharedParameterService, classificationDatabaseService, extractManager, localCacheService, excelFileService, parameterGroupService));


            ConfigInfoService<EquipmentDataConfig> infoService = new ConfigInfoService<EquipmentDataConfig>(configRepository, "ED");

            ConfigurationServiceLocal configServiceLocal = new ConfigurationServiceLocal(settings.LocalDbFolders, infoService);

            string currentConfigPath = commandData.Application.ActiveUIDocument != null && commandData.Application.ActiveUIDocument.Document.IsFamilyDocument ? pathRepository.GetStoredValue() : null;

            EquipmentDataConfig resultConfig;

            try
            {
                resultConfig = DoConfigure(commandData.Application, configServicePublic, configServiceLocal, recent, settings, sharedParameterService, databaseVM, localCacheService, excelFileService, extractManager, configRepository, pathRepository, parameterGroupService, infoService, displayUnitService, downloadService, currentConfigPath);
            }
            catch (Exception e)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_ED_Short, CommonResources.Error_SetupFailed_Title, string.Format(CommonResources.Error_SetupFailed_Description, e.Message), AutodeskMessageboxImages.Error, null, AutodeskMessageboxResults.OK, AutodeskMessageboxResults.OK);
                return Result.Failed;
            }

            if (resultConfig != null)
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Cancelled;
            }
        }

        public static EquipmentDataConfig DoConfigure(
            UIApplication revitApp,
            IConfigurationService configServicePublic,
            IConfigurationService configServiceLocal,
            IRecentFileService recentFileService,
            SettingsEquipmentData settings,
            ISharedParameterService sharedParameterService,
            ClassificationDatabaseSelectionVM classificationVM,
            ILocalCacheService localCacheService,
            IExcelFileService excelFileService,
            ISystemExtractor groupExtractor,
            IConfigurationRepository<EquipmentDataConfig> configRepository,
            IGenericValueRepository pathRepository,
            IRevitParameterGroupService parameterGroupService,
            IConfigInfoService infoService,
            IDisplayUnitService displayUnitService,
            IDownloadService downloadService,
            string storedPath
            )
        {
            if (revitApp == null)
            {
                throw new ArgumentNullException(nameof(revitApp));
            }

            if (configServicePublic == null)
            {
                throw new ArgumentNullException(nameof(configServicePublic));
            }
            if (configServiceLocal == null)
            {
                throw new ArgumentNullException(nameof(configServiceLocal));
            }
            if (recentFileService == null)
            {
                throw new ArgumentNullException(nameof(recentFileService));
            }
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }
            if (sharedParameterService == null)
            {
                throw new ArgumentNullException(nameof(sharedParameterService));
            }
            if (classificationVM == null)
            {
                throw new ArgumentNullException(nameof(classificationVM));
            }
            if (localCacheService == null)
            {
                throw new ArgumentNullException(nameof(localCacheService));
            }
            if (excelFileService == null)
            {
                throw new ArgumentNullException(nameof(excelFileService));
            }
            if (groupExtractor == null)
            {
                throw new ArgumentNullException(nameof(groupExtractor));
            }
            if (configRepository == null)
            {
                throw new ArgumentNullException(nameof(configRepository));
            }
            if (pathRepository == null)
            {
                throw new ArgumentNullException(nameof(pathRepository));
            }
            if (parameterGroupService == null)
            {
                throw new ArgumentNullException(nameof(parameterGroupService));
            }
            if (infoService == null)
            {
                throw new ArgumentNullException(nameof(infoService));
            }
            if (displayUnitService == null)
            {
                throw new ArgumentNullException(nameof(displayUnitService));
            }
            if (downloadService == null)
            {
                throw new ArgumentNullException(nameof(downloadService));
            }

            if (CategoryIdMap.Count == 0)
            {
                bool createdTemporaryDoc = revitApp.ActiveUIDocument == null;

                Document doc = revitApp.ActiveUIDocument?.Document ?? revitApp.Application.NewProjectDocument(UnitSystem.Metric);
                foreach (var category in RevitUtilities.CreateCategoryIdMap(doc))
                {
                    CategoryIdMap.Add(category.Key, category.Value);
                }
                if (createdTemporaryDoc)
                {
                    doc.Close(false);
                }
            }

            ConfigureVM configVM = new ConfigureVM(
                configServicePublic,
                configServiceLocal,
                recentFileService,
                settings,
                sharedParameterService,
                classificationVM,
                localCacheService,
                excelFileService,
                groupExtractor, 
                configRepository, 
                parameterGroupService, 
                infoService,
                displayUnitService,                
                downloadService,
                JALRANIX.DALTATRO.StandardizedData.Core.ServiceManagerStandardizedData.ManagerService,
                storedPath);

            Wnd_Configure configWindow = new Wnd_Configure(configVM);

            // Set the window's owner to the Revit main window.
            WindowInteropHelper helper = new WindowInteropHelper(configWindow);
            helper.Owner = revitApp.MainWindowHandle;

            bool? result = configWindow.ShowDialog();

            if (!result.GetValueOrDefault())
            {
                return null;
            }
            
            string targetFilePath = configVM.CurrentConfig.FilePath;
            
            if (string.IsNullOrEmpty(targetFilePath))
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    AddExtension = true,
                    CheckPathExists = true,
                    DefaultExt = ".xml",
                    DereferenceLinks = true,
                    Filter = "Equipment Data Configuration Files (*.xml)|*.xml",
                    OverwritePrompt = true,
                    Title = CommonResources.Title_ConfigSaveLocation
                };

                if (!saveFileDialog.ShowDialog().GetValueOrDefault())
                {
                    return null;
                }
                targetFilePath = saveFileDialog.FileName;
            }

            string directory = System.IO.Path.GetDirectoryName(targetFilePath);

            if (string.IsNullOrWhiteSpace(directory) || configVM.CurrentConfig.SharedParameterFile == null)
            {
                //Should never happen
                throw new InvalidOperationException(CommonResources.Error_InvalidDirectoryOrSharedParameterFile);
            }
            
            var spFile = configVM.CurrentConfig.SharedParameterFile;

            spFile.SetDisplayRootPath(directory);

            configRepository.SaveConfig(configVM.CurrentConfig, targetFilePath);

            if (revitApp.ActiveUIDocument == null || !revitApp.ActiveUIDocument.Document.IsFamilyDocument)
            {
                return configVM.CurrentConfig;
            }

            //Save the current config path to store it in the current Revit file, so that we can load it on next startup and load the config automatically

            using (Transaction t = new Transaction(revitApp.ActiveUIDocument.Document, EquipmentDataResources.TransactionName_SaveConfigPath))
            {
                t.Start();
                pathRepository.StoreValue(targetFilePath);
                t.Commit();
            }
            return configVM.CurrentConfig;
        }
    }
}
