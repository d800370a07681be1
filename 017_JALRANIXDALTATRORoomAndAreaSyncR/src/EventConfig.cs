/*
 * Runs the room-and-area setup as a Revit external event. It reads any configuration already
 * stored in the active document, shows the configure wizard over Revit's main window, and writes
 * the accepted result back in two transactions. The public properties are set before the event is
 * raised, and the twelve of them are passed to ConfigureVM as they are. The first transaction
 * validates bound parameters and saves the configuration. The second sets defaults only after that
 * work is committed. Errors after the service check are shown in one message box and are not
 * rethrown.
 */
using System;
using System.Windows.Interop;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Localization;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;
using JALRANIX.DALTATRO.RoomAndAreaSync.Core.UI.Configure;
using JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Configure;
using JALRANIX.DALTATRO.RoomAndAreaSync.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Core;
using global::DALTATRO.Common.RevitAPI.Services.Implementation;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit.ExternalEvents
{
    /// <summary>
    /// Shows the configure wizard, then binds its parameters and stores the configuration in the
    /// model. Runs through an external event, so the transactions have a valid API context.
    /// </summary>
    public class EventConfig : IExternalEventHandler
    {
        public IConfigurationService ConfigServicePublic { get; set; }
        public IConfigurationService ConfigServiceLocal { get; set; }
        public IRecentFileService RecentFileService { get; set; }
        public SettingsRoomAndAreaSync Settings { get; set; }
        public ISharedParameterService SharedParameterService { get; set; }
        public IConfigurationRepository<RoomAndAreaSyncConfig> ConfigRepository { get; set; }
        public IConfigurationRepository<RoomAndAreaSyncConfig> ConfigRepositoryExport { get; set; }
        public IRevitParameterGroupService RevitParameterGroupService { get; set; }
        public IModelSetupService ModelSetupService { get; set; }
        public RoomAndAreaSync.API.Services.IConfigurationTranslator ConfigurationTranslator { get; set; }
        public IConfigInfoService ConfigInfoService { get; set; }
        public IDisplayUnitService DisplayUnitService { get; set; }

        public void Execute(UIApplication app)
        {
            // Only these two are checked because Execute calls them itself after the wizard. This
            // throw sits outside the try, so it reaches the caller instead of the message box.
            if (ModelSetupService == null || ConfigurationTranslator == null)
            {
                throw new InvalidOperationException("Model setup service and translator must be set to configure");
            }

            try
            {
                Document doc = app.ActiveUIDocument.Document;
                // The same store instance reads the stored configuration now and saves the new one
                // inside the first transaction.
                ConfigDataRepositoryExtensible store = new ConfigDataRepositoryExtensible(doc, new XSManagerRepository(), ConfigurationTranslator);

                // A stored config that cannot be read is reported and the wizard starts without it.
                RoomAndAreaSyncConfig storedConfig = null;
                try
                {
                    // If reading throws, storedConfig stays null and ConfigureVM receives null as
                    // its starting configuration.
                    storedConfig = store.GetConfig(null);
                }
                catch (Exception ex)
                {
                    AutodeskMessagebox.Show(CommonResources.Application_Title_RAS_Short, RoomAndAreaSyncResources.Error_ReadConfigFailed, ex.Message);
                }

                ConfigureVM vm = new ConfigureVM(ConfigServicePublic, ConfigServiceLocal, RecentFileService, Settings, SharedParameterService,
                    ConfigRepository, ConfigRepositoryExport, RevitParameterGroupService, ConfigInfoService, DisplayUnitService,
                    ServiceManagerStandardizedData.ManagerService, storedConfig);
                Wnd_Configure wnd = new Wnd_Configure(vm);
                // Setting the owner to Revit's main window handle ties the WPF dialog to Revit, so
                // it stays in front of it.
                new WindowInteropHelper(wnd).Owner = app.MainWindowHandle;
                // ShowDialog returns bool?, so a false or a null result ends here and nothing is
                // written to the document.
                if (wnd.ShowDialog() != true)
                {
                    return;
                }

                // Binding needs an open transaction; the store then writes into the same one.
                using (Transaction t = new Transaction(doc, RoomAndAreaSyncResources.TransactionName_SetupRoomAndAreaSync))
                {
                    t.Start();
                    ModelSetupService.ValidateBoundParameters(vm.CurrentConfig);
                    store.SaveConfig(vm.CurrentConfig, null);
                    // If validation or saving throws before Commit, disposing the started
                    // transaction rolls it back and the outer catch reports the error.
                    t.Commit();
                }

                // Defaults go into the parameters bound by the transaction above.
                using (Transaction t = new Transaction(doc, RoomAndAreaSyncResources.TransactionName_SetRoomAndAreaSyncDefaults))
                {
                    t.Start();
                    ModelSetupService.SetDefaults(vm.CurrentConfig);
                    t.Commit();
                }
            }
            catch (Exception ex)
            {
                // Error_SetupFailed_Description is a format string that takes the exception
                // message as its {0}.
                AutodeskMessagebox.Show(CommonResources.Application_Title_RAS_Short, CommonResources.Error_SetupFailed_Title,
                    string.Format(CommonResources.Error_SetupFailed_Description, ex.Message));
            }
        }

        /// <summary>
        /// The handler's name is the same text as the setup transaction name.
        /// </summary>
        public string GetName()
        {
            return RoomAndAreaSyncResources.TransactionName_SetupRoomAndAreaSync;
        }
    }
}
