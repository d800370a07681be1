/*
 * A static relay between callers and subscribers. The internal Raise methods pass their arguments
 * unchanged to the matching public static event. The configure delegate's twelve parameters match
 * EventConfig's twelve properties in type and order, so a subscriber can copy them across one to
 * one.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;
using JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Execute;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit
{
    /// <summary>
    /// DALTATROApp subscribes to these events and raises its external events from them, so the
    /// work runs later inside a valid API context.
    /// </summary>
    public static class RoomAndAreaSyncApp
    {
        /// <summary>
        /// Carries the sync view model, the settings of the other synced parameters and the service
        /// that performs the sync.
        /// </summary>
        public delegate void DoSyncDelegate(SyncVM vm, IEnumerable<ParameterSetting> otherParameters, IRoomAndAreaSyncService syncService);

        public delegate void DoConfigureDelegate(IConfigurationService configServicePublic, IConfigurationService configServiceLocal,
            IRecentFileService recentFileService, SettingsRoomAndAreaSync settings, ISharedParameterService sharedParameterService,
            IConfigurationRepository<RoomAndAreaSyncConfig> configRepository, IConfigurationRepository<RoomAndAreaSyncConfig> configRepositoryExport,
            IRevitParameterGroupService revitParameterGroupService, IModelSetupService modelSetupService,
            RoomAndAreaSync.API.Services.IConfigurationTranslator configurationTranslator, IConfigInfoService infoService, IDisplayUnitService displayUnitService);

        /// <summary>
        /// The events are static, so they keep references to their subscribers until those
        /// subscribers unsubscribe.
        /// </summary>
        public static event DoSyncDelegate DoSync;

        public static event DoConfigureDelegate DoConfigure;

        internal static void RaiseSync(SyncVM vm, IEnumerable<ParameterSetting> otherParameters, IRoomAndAreaSyncService syncService)
        {
            // The null-conditional invoke makes raising with no subscriber a silent no-op. Every
            // subscriber receives the same three arguments, nulls included.
            DoSync?.Invoke(vm, otherParameters, syncService);
        }

        internal static void RaiseConfigure(IConfigurationService configServicePublic, IConfigurationService configServiceLocal,
            IRecentFileService recentFileService, SettingsRoomAndAreaSync settings, ISharedParameterService sharedParameterService,
            IConfigurationRepository<RoomAndAreaSyncConfig> configRepository, IConfigurationRepository<RoomAndAreaSyncConfig> configRepositoryExport,
            IRevitParameterGroupService revitParameterGroupService, IModelSetupService modelSetupService,
            RoomAndAreaSync.API.Services.IConfigurationTranslator configurationTranslator, IConfigInfoService infoService, IDisplayUnitService displayUnitService)
        {
            // Arguments follow the delegate's order. The two IConfigurationService arguments share
            // a type, and so do the two repository arguments, so swapping either pair still
            // compiles but sends the services to the wrong roles.
            DoConfigure?.Invoke(configServicePublic, configServiceLocal, recentFileService, settings, sharedParameterService, configRepository,
                configRepositoryExport, revitParameterGroupService, modelSetupService, configurationTranslator, infoService, displayUnitService);
        }
    }
}
