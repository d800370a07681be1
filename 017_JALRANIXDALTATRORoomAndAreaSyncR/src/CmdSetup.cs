using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services.Implementation;
using JALRANIX.DALTATRO.RoomAndAreaSync.Revit.API.Services.Implementation;
using global::DALTATRO.Common.RevitAPI.Services.Implementation;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit
{
    [Transaction(TransactionMode.Manual)]
    public class CmdSetup : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Configure(commandData.Application);
            return Result.Succeeded;
        }

        /// <summary>
        /// Builds the services of the configure wizard and hands them to EventConfig, which shows the
        /// wizard and stores the result in the model. Also started from the sync window.
        /// </summary>
        internal static void Configure(UIApplication app)
        {
#if R2027_OR_GREATER
            int product = 2027;
#elif R2026_OR_GREATER
            int product = 2026;
#elif R2025_OR_GREATER
            int product = 2025;
#else
            int product = 2024;
#endif
            Document doc = app.ActiveUIDocument.Document;
            SettingsRoomAndAreaSync settings = ServiceContainer.SettingService.GetSettings().RoomAndAreaSync;
            RevitParameterTypeService revitParameterTypeService = new RevitParameterTypeService();
            SharedParameterService sharedParameterService = new SharedParameterService(app.Application, revitParameterTypeService, product);
            Common.API.Services.Implementation.RevitParameterGroupService parameterGroupService =
                new Common.API.Services.Implementation.RevitParameterGroupService(new ListValueLocalizer());
            ConfigurationTranslatorXml translator = new ConfigurationTranslatorXml(sharedParameterService, parameterGroupService);
            ConfigurationRepositoryFile configRepository = new ConfigurationRepositoryFile(translator);
            ConfigInfoService infoService = new ConfigInfoService(configRepository);
            ModelSetupService modelSetupService = new ModelSetupService(doc, new SharedParameterBindingService(product, parameterGroupService), new SpatialElementService(doc));

            RoomAndAreaSyncApp.RaiseConfigure(new ConfigurationService(), new ConfigurationServiceLocal(settings.LocalDbFolders, infoService),
                new RecentFileService("SD"), settings, sharedParameterService, configRepository, configRepository, parameterGroupService,
                modelSetupService, translator, infoService, new DisplayUnitService(revitParameterTypeService));
        }
    }
}
