using System;
using System.Windows.Interop;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Localization;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services.Implementation;
using JALRANIX.DALTATRO.RoomAndAreaSync.Core.UI.Execute;
using JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Execute;
using JALRANIX.DALTATRO.RoomAndAreaSync.Revit.API.Services.Implementation;
using global::DALTATRO.Common.RevitAPI.Services.Implementation;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit
{
    [Transaction(TransactionMode.Manual)]
    public class CmdSync : IExternalCommand
    {
        /// <summary>
        /// Reads the configuration stored by setup and shows the sync window modeless; its syncs
        /// run through RoomAndAreaSyncApp.DoSync while the window stays open.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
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
            UIApplication app = commandData.Application;
            Document doc = app.ActiveUIDocument.Document;

            RoomAndAreaSyncConfig config;
            try
            {
                ConfigurationTranslatorXml translator = new ConfigurationTranslatorXml(
                    new SharedParameterService(app.Application, new RevitParameterTypeService(), product),
                    new Common.API.Services.Implementation.RevitParameterGroupService(new ListValueLocalizer()));
                config = new ConfigDataRepositoryExtensible(doc, new XSManagerRepository(), translator).GetConfig(null)
                         ?? throw new InvalidOperationException(CommonResources.Error_ConfigNotFound);
            }
            catch (Exception ex)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_RAS_Short, RoomAndAreaSyncResources.Error_ReadStoredConfigFailed, ex.Message);
                return Result.Failed;
            }

            SyncVM vm = new SyncVM(new SpatialElementService(doc), new SpatialMappingService(doc), new AreaSchemeService(doc), config.OtherParameters);
            Wnd_Sync wnd = new Wnd_Sync(vm);
            new WindowInteropHelper(wnd).Owner = app.MainWindowHandle;

            // A new sync service for each request, so its progress handler goes to that request's
            // dialog only.
            vm.Update += v => RoomAndAreaSyncApp.RaiseSync(v, config.OtherParameters, new RoomAndAreaSyncService(doc));
            vm.StartConfigure += () =>
            {
                wnd.Close();
                CmdSetup.Configure(app);
            };

            // Modeless: the window stays open while the external event runs the sync.
            wnd.Show();
            return Result.Succeeded;
        }
    }
}
