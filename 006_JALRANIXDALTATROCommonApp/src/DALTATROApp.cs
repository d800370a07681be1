/*
 * Revit external application that sets up a shared ribbon tab for several modules at startup.
 * OnStartup first hooks an assembly resolver, then creates the tab. Next it connects each module's
 * Revit events and external events, then builds one panel per module, then applies theme icons.
 * Every panel method follows the same path: GetDirectories finds the module assembly's path and
 * its Resources folder, PushButtonData objects are built, and AddPushButton or AddStackedButtons
 * places them. AddRibbonButton then loads light and dark icons through GetRibbonImage and records
 * them in _ribbonButtons. UpdateRibbonBasedOnTheme reads that list on startup and on each theme
 * change, so all buttons must be added before its first call.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using static JALRANIX.DALTATRO.Common.API.Localization.CommonResources;
using static JALRANIX.DALTATRO.StandardizedData.API.Localization.CMResources;

namespace JALRANIX.DALTATRO.Common.App
{
    // ReSharper disable once UnusedType.Global
    [Journaling(JournalingMode.NoCommandData)]
    public class DALTATROApp : IExternalApplication
    {
        #region Methods

        /// <summary>
        /// Reports success without detaching any handler or external event attached in OnStartup.
        /// </summary>
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        /// <summary>
        /// Runs once when Revit loads the add-in. The steps run in this order: assembly resolver,
        /// tab, module registration, panels, then icons. The resolver is attached first so that
        /// module types referenced later can be found in this assembly's folder.
        /// </summary>
        public Result OnStartup(UIControlledApplication application)
        {
            //This method is called when the AssemblyResolve event is called by the runtime
            //This handles the error this assembly will throw when the cobie assembly isn't found. It will look for the dll specifically in this dll's local folder.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            // Add DALTATRO tab in Revit
            string tabName = Application_Title_DALTATRO;
            // The catch is empty and accepts any exception, not only the duplicate-tab case, so
            // startup goes on and the panels below are created on whatever tab carries this name.
            try
            {
                application.CreateRibbonTab(tabName);
            }
            catch
            {
                // tab already exist
            }

            //EquipmentDataApp needs to be started before CoreStandardizedDataApp
            RegisterEDTR();
            // Creates the room and area sync external events and subscribes to its static DoSync
            // and DoConfigure events; these must exist before any of that module's commands raise
            // them.
            RegisterRASR();
            // Attaches the standardized-data handlers to idling and document events and creates
            // its external event while still inside OnStartup, where Revit allows
            // ExternalEvent.Create.
            RegisterSDTR(application);
            // Subscribes the model checker to idling and hands it the application for its own
            // startup work.
            RegisterMCXR(application);
            RegisterCEXR();
            // The shared parameters, COBie and equipment data steps have no body and are called
            // only to keep one register step per module.
            RegisterSPTR();

            //Add in reverse order

            //DALTATRO On the Right
            AddPanelSPTR(application, tabName);
            // Revit places panels on a tab in the order they are created, so shared parameters
            // ends up leftmost and the Info panel, created last, rightmost.
            AddPanelRASR(application, tabName);
            AddPanelMCXR(application, tabName);
            AddPanelCEXR(application, tabName);
            AddPanelSDTR(application, tabName);
            AddPanelEDTR(application, tabName);

            //DALTATRO Info
            AddPanelInfo(application, tabName);

            // The first pass sets every collected button's icons for the current theme; buttons
            // have no icon until this runs.
            UpdateRibbonBasedOnTheme();
            // Later theme switches re-run the same swap; sender and event arguments are ignored
            // because the method reads the current theme itself.
            application.ThemeChanged += (s, _) => UpdateRibbonBasedOnTheme();

            return Result.Succeeded;
        }

        /// <summary>
        /// Wires the standardized-data module to Revit: four static CMApp handlers go on idling and
        /// on document close, open and create. A new external event, built from ExtEventAssign over
        /// ApplyService over CobieDataService, is stored in the static CMApp.EventAssign. That
        /// module then calls Raise on it to get its work run inside a valid API context.
        /// </summary>
        private void RegisterSDTR(UIControlledApplication application)
        {
            // Idling fires repeatedly while Revit is idle, so the handler is called many times per
            // session.
            application.Idling += StandardizedData.Revit.App.CMApp.Idling;
            // DocumentClosed, DocumentOpened and DocumentCreated live on ControlledApplication,
            // not on the UI application passed in.
            application.ControlledApplication.DocumentClosed += StandardizedData.Revit.App.CMApp.DocumentClosed;
            application.ControlledApplication.DocumentOpened += StandardizedData.Revit.App.CMApp.DocumentOpened;
            application.ControlledApplication.DocumentCreated += StandardizedData.Revit.App.CMApp.DocumentCreated;

            //Assign External Event Handler 
            StandardizedData.Revit.App.CMApp.EventAssign =
                ExternalEvent.Create(new StandardizedData.Revit.ExtEventAssign(
                    new StandardizedData.Revit.API.Services.Implementation.ApplyService(
                        new StandardizedData.Revit.Services.Implementation.CobieDataService())));
        }

        /// <summary>
        /// No body; OnStartup calls it only as part of the per-module sequence.
        /// </summary>
        private void RegisterSPTR()
        {
            // There is no eventhandler that needs to be configured.
        }

        private void RegisterCEXR()
        {
            // There is no eventhandler that needs to be configured.
        }

        /// <summary>
        /// Adds the model checker's static idling handler before calling its own OnStartup, so that
        /// method runs with the handler already attached.
        /// </summary>
        private void RegisterMCXR(UIControlledApplication application)
        {
            application.Idling += ModelChecker.Revit.MCApp.Idling;
            ModelChecker.Revit.MCApp.OnStartup(application);
        }

        private void RegisterEDTR()
        {
            // There is no eventhandler that needs to be configured.
        }

        /// <summary>
        /// Lets the room and area sync module request work without touching the Revit API directly.
        /// Each of its two static events gets a handler object and an ExternalEvent. The subscribed
        /// delegate copies the call's arguments onto the handler and raises the event, so Revit
        /// later runs the handler with those values in a valid API context.
        /// </summary>
        private void RegisterRASR()
        {
            //Assign External Event Handler 
            RoomAndAreaSync.Revit.ExternalEvents.EventSync sdSyncHandler = new RoomAndAreaSync.Revit.ExternalEvents.EventSync();
            // Stored in a field so the delegate below can raise it; the handler instance itself is
            // captured by the closure.
            _eventRASSync = ExternalEvent.Create(sdSyncHandler);
            // Each DoSync call overwrites the handler's state. If it is called twice before Revit
            // runs the handler, only the second call's values are seen.
            RoomAndAreaSync.Revit.RoomAndAreaSyncApp.DoSync += delegate(
                RoomAndAreaSync.Core.ViewModel.Execute.SyncVM vm,
                IEnumerable<API.DataModel.ParameterSetting> otherParameters,
                RoomAndAreaSync.API.Services.IRoomAndAreaSyncService syncService)
            {
                sdSyncHandler.ActiveVM = vm;
                // Cleared before AddRange so the list holds only this request's parameters;
                // without it, parameters from earlier sync requests would pile up.
                sdSyncHandler.OtherParameters.Clear();
                sdSyncHandler.OtherParameters.AddRange(otherParameters);
                // The service is set after the view model and parameters, but all three are in
                // place before Raise, which is the only point at which Revit may run the handler.
                sdSyncHandler.RoomAndAreaSyncSyncService = syncService;
                // Only queues the request; EventSync executes later, when Revit chooses to call
                // the handler.
                _eventRASSync.Raise();
            };

            // Same pattern for configuration: a second handler and external event, kept apart from
            // sync so each keeps its own state.
            RoomAndAreaSync.Revit.ExternalEvents.EventConfig sdConfigHandler = new RoomAndAreaSync.Revit.ExternalEvents.EventConfig();
            _eventRASConfig = ExternalEvent.Create(sdConfigHandler);
            // The twelve arguments map one to one onto handler properties; a parameter added here
            // needs a matching property on EventConfig.
            RoomAndAreaSync.Revit.RoomAndAreaSyncApp.DoConfigure += delegate(
                API.Services.IConfigurationService configServicePublic,
                API.Services.IConfigurationService configServiceLocal,
                API.Services.IRecentFileService recentFileService,
                API.DataModel.SettingsRoomAndAreaSync settings,
                API.Services.ISharedParameterService sharedParameterService,
                API.Services.IConfigurationRepository<RoomAndAreaSync.API.DataModel.RoomAndAreaSyncConfig> configRepository,
                API.Services.IConfigurationRepository<RoomAndAreaSync.API.DataModel.RoomAndAreaSyncConfig> configRepositoryExport,
                API.Services.IRevitParameterGroupService revitParameterGroupService,
                RoomAndAreaSync.API.Services.IModelSetupService modelSetupService,
                RoomAndAreaSync.API.Services.IConfigurationTranslator configurationTranslator,
                API.Services.IConfigInfoService infoService,
                API.Services.IDisplayUnitService displayUnitService)
            {
                // Every property is assigned on each call, so no value from an earlier configure
                // request survives into the next run.
                sdConfigHandler.ConfigServicePublic = configServicePublic;
                sdConfigHandler.ConfigServiceLocal = configServiceLocal;
                sdConfigHandler.RecentFileService = recentFileService;
                sdConfigHandler.Settings = settings;
                sdConfigHandler.SharedParameterService = sharedParameterService;
                sdConfigHandler.ConfigRepository = configRepository;
                sdConfigHandler.ConfigRepositoryExport = configRepositoryExport;
                sdConfigHandler.RevitParameterGroupService = revitParameterGroupService;
                sdConfigHandler.ModelSetupService = modelSetupService;
                sdConfigHandler.ConfigurationTranslator = configurationTranslator;
                sdConfigHandler.ConfigInfoService = infoService;
                sdConfigHandler.DisplayUnitService = displayUnitService;
                // Raised only after all twelve properties are set.
                _eventRASConfig.Raise();
            };
        }

        /// <summary>
        /// Builds the equipment data panel with two large buttons whose availability is decided by
        /// AvailEquipmentData. The first out value of GetDirectories is the assembly file path that
        /// PushButtonData needs to find the command class. The second is the Resources folder
        /// holding the icons.
        /// </summary>
        private void AddPanelEDTR(UIControlledApplication application, string tabName)
        {
            // The panel title comes from localized resources, so its text changes with the
            // language.
            RibbonPanel edtr = application.CreateRibbonPanel(tabName, Application_Title_ED_Short);
            // The typeof target only selects which assembly, and therefore which folder, to use;
            // any type in that assembly would give the same result.
            GetDirectories(typeof(EquipmentData.Revit.AvailEquipmentData).Assembly, out string resourceDirCtrl,
                out string resourceDirDat);

            // The button with unique name
            const string codeEDTR = "EDTR";

            // The buttons
            Autodesk.Revit.UI.PushButtonData config = new PushButtonData($"{codeEDTR}_CreateConfig",
                Ribbon_CommandName_CreateConfig, resourceDirCtrl, typeof(EquipmentData.Revit.CmdCreateConfig).FullName)
            {
                ToolTip = Ribbon_CommandTooltip_ConfigureEquipmentData,
                AvailabilityClassName = typeof(EquipmentData.Revit.AvailEquipmentData).FullName
            };
            // Attaches a help page URL that Revit opens when the user presses F1 while hovering
            // over the button.
            config.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_010edtr_html"));

            // Button names such as EDTR_SetupFamilies must be unique within the panel; the module
            // code prefix keeps them apart from the same commands in other panels.
            Autodesk.Revit.UI.PushButtonData setup = new PushButtonData($"{codeEDTR}_SetupFamilies",
                Ribbon_CommandName_SetupFamilies, resourceDirCtrl, typeof(EquipmentData.Revit.CmdSetupFamilies).FullName)
            {
                ToolTip = Ribbon_CommandTooltip_SetupFamilies,
                AvailabilityClassName = typeof(EquipmentData.Revit.AvailEquipmentData).FullName
            };
            setup.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_010edtr_html"));

            // With code EDTR and file base CreateConfig, four files are loaded from Resources:
            // Icon_R_EDTR_CreateConfig_16.png, its _16_Dark variant, and the _32 and _32_Dark
            // pair.
            AddPushButton(edtr, config, resourceDirDat, codeEDTR, "CreateConfig", true, true);
            AddPushButton(edtr, setup, resourceDirDat, codeEDTR, "SetupFamilies", true, true);
        }

        /// <summary>
        /// Builds the shared parameters panel. Its two buttons set no AvailabilityClassName, unlike
        /// the other module panels, so Revit's default availability rules apply to them.
        /// </summary>
        private void AddPanelSPTR(UIControlledApplication application, string tabName)
        {
            RibbonPanel sptr = application.CreateRibbonPanel(tabName, Application_Title_SPTR_Short);
            // The folder comes from the assembly holding CmdRun, which is also where CmdSetup is
            // looked up.
            GetDirectories(typeof(SharedParameters.Revit.Commands.CmdRun).Assembly, out string resourceDirCtrl,
                out string resourceDirDat);

            // The button with unique name
            const string codeSPTR = "SPTR";

            // The buttons
            Autodesk.Revit.UI.PushButtonData setup = new PushButtonData($"{codeSPTR}_Setup", Ribbon_CommandName_Setup,
                resourceDirCtrl, typeof(SharedParameters.Revit.Commands.CmdSetup).FullName)
            {
                ToolTip = Ribbon_CommandTooltip_SetupSPTR
            };
            setup.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_070sptr_html"));

            // The button name SPTR_Run differs from the file base Run used for its icons; only the
            // file base goes into the icon file name.
            Autodesk.Revit.UI.PushButtonData run = new PushButtonData($"{codeSPTR}_Run", Ribbon_CommandName_Run,
                resourceDirCtrl, typeof(SharedParameters.Revit.Commands.CmdRun).FullName)
            {
                ToolTip = Ribbon_CommandTooltip_RunSPTR
            };
            run.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_070sptr_html"));

            // Setup is added before Run, so it sits to the left.
            AddPushButton(sptr, setup, resourceDirDat, codeSPTR, "Setup", true, true);
            AddPushButton(sptr, run, resourceDirDat, codeSPTR, "Run", true, true);
        }

        /// <summary>
        /// Builds the room and area sync panel; both buttons share AvailRoomAndAreaSync for
        /// enabling and the same help page.
        /// </summary>
        private void AddPanelRASR(UIControlledApplication application, string tabName)
        {
            RibbonPanel rasr = application.CreateRibbonPanel(tabName, Application_Title_RAS_Short);
            GetDirectories(typeof(RoomAndAreaSync.Revit.AvailRoomAndAreaSync).Assembly, out string resourceDirCtrl,
                out string resourceDirDat);

            // The button with unique name
            const string codeRASR = "RASR";

            // The buttons
            Autodesk.Revit.UI.PushButtonData config = new PushButtonData($"{codeRASR}_Setup", Ribbon_CommandName_Setup,
                resourceDirCtrl, typeof(RoomAndAreaSync.Revit.CmdSetup).FullName)
            {
                ToolTip = Ribbon_CommandTooltip_ConfigRoomAndAreaSync,
                AvailabilityClassName = typeof(RoomAndAreaSync.Revit.AvailRoomAndAreaSync).FullName
            };
            config.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_020rasr_html"));

            Autodesk.Revit.UI.PushButtonData sync = new PushButtonData($"{codeRASR}_Sync", Ribbon_CommandName_Sync,
                resourceDirCtrl, typeof(RoomAndAreaSync.Revit.CmdSync).FullName)
            {
                ToolTip = Ribbon_CommandTooltip_SyncRoomAndAreaSync,
                AvailabilityClassName = typeof(RoomAndAreaSync.Revit.AvailRoomAndAreaSync).FullName
            };
            sync.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_020rasr_html"));

            // The icons are Icon_R_RASR_Setup_16.png and its dark and 32 px variants, found in the
            // Resources folder beside the assembly.
            AddPushButton(rasr, config, resourceDirDat, codeRASR, "Setup", true, true);
            AddPushButton(rasr, sync, resourceDirDat, codeRASR, "Sync", true, true);
        }

        /// <summary>
        /// Builds the standardized-data panel; AvailManager decides when both of its buttons are
        /// enabled.
        /// </summary>
        private void AddPanelSDTR(UIControlledApplication application, string tabName)
        {
            RibbonPanel sdtr = application.CreateRibbonPanel(tabName, Application_Title_StD_Short);
            GetDirectories(typeof(StandardizedData.Revit.App.CMApp).Assembly, out string resourceDirCtrl,
                out string resourceDirDat);

            // The button with unique name
            const string codeSDTR = "SDTR";

            // The buttons
            Autodesk.Revit.UI.PushButtonData pickList = new PushButtonData($"{codeSDTR}_PickLists",
                Ribbon_CommandName_PickLists, resourceDirCtrl, typeof(StandardizedData.Revit.Commands.CmdPickLists).FullName)
            {
                ToolTip = Ribbon_CommandTooltip_PickLists,
                AvailabilityClassName = typeof(StandardizedData.Revit.Commands.AvailManager).FullName
            };
            pickList.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_030sdtr_html"));

            Autodesk.Revit.UI.PushButtonData assign = new PushButtonData($"{codeSDTR}_Classifications",
                Ribbon_CommandName_Classifications,
                resourceDirCtrl, typeof(StandardizedData.Revit.Commands.CmdClassifications).FullName)
            {
                ToolTip = Ribbon_CommandTooltip_Assign,
                AvailabilityClassName = typeof(StandardizedData.Revit.Commands.AvailManager).FullName
            };
            assign.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_030sdtr_html"));

            // Classifications is placed before Picklists, so it appears first even though its data
            // is built second. The file base Picklists sets the icon names
            // Icon_R_SDTR_Picklists_16.png and so on.
            AddPushButton(sdtr, assign, resourceDirDat, codeSDTR, "Classifications", true, true);
            AddPushButton(sdtr, pickList, resourceDirDat, codeSDTR, "Picklists", true, true);
        }

        /// <summary>
        /// Builds the model checker panel: Setup and Run, a separator, then View Report. An extra
        /// panel holding the configurator button is created only when a user setting allows it and
        /// the configurator is installed. Each button has its own availability class.
        /// </summary>
        private void AddPanelMCXR(UIControlledApplication application, string tabName)
        {
            RibbonPanel mcxr = application.CreateRibbonPanel(tabName, Application_Title_MC_Short);
            GetDirectories(typeof(ModelChecker.Revit.MCApp).Assembly, out string resourceDirCtrl,
                out string resourceDirDat);

            // The button with unique name
            const string codeMCXR = "MCXR";

            // The buttons
            Autodesk.Revit.UI.PushButtonData config = new PushButtonData($"{codeMCXR}_Setup", Label_Setup,
                    resourceDirCtrl, typeof(ModelChecker.Revit.ExCommands.CmdSetup).FullName)
                { ToolTip = ModelChecker.API.Localization.MCResources.Ribbon_Config_Tooltip, AvailabilityClassName = typeof(ModelChecker.Revit.Availability.AvailConfig).FullName };
            config.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_040mcxr_html"));

            // The title and tooltip come from the model checker's own resource class, not from the
            // shared resources used for Setup.
            Autodesk.Revit.UI.PushButtonData run = new PushButtonData($"{codeMCXR}_Run",
                    ModelChecker.API.Localization.MCResources.Ribboon_Run_Title, resourceDirCtrl,
                    typeof(ModelChecker.Revit.ExCommands.CmdRun).FullName)
                { ToolTip = ModelChecker.API.Localization.MCResources.Ribbon_Run_Tooltip, AvailabilityClassName = typeof(ModelChecker.Revit.Availability.AvailRun).FullName };
            run.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_040mcxr_html"));

            Autodesk.Revit.UI.PushButtonData report = new PushButtonData($"{codeMCXR}_ViewReport",
                    ModelChecker.API.Localization.MCResources.Ribbon_View_Title, resourceDirCtrl,
                    typeof(ModelChecker.Revit.ExCommands.CmdViewReport).FullName)
                { ToolTip = ModelChecker.API.Localization.MCResources.Ribbon_View_Tooltip, AvailabilityClassName = typeof(ModelChecker.Revit.Availability.AvailView).FullName };
            report.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_040mcxr_html"));

            Autodesk.Revit.UI.PushButtonData configurator = new PushButtonData($"{codeMCXR}_Configurator",
                    ModelChecker.API.Localization.MCResources.Ribbon_Configurator_Title, resourceDirCtrl,
                    typeof(ModelChecker.Revit.ExCommands.CmdConfigurator).FullName)
                { ToolTip = ModelChecker.API.Localization.MCResources.Ribbon_Configurator_Tooltip, AvailabilityClassName = typeof(ModelChecker.Revit.Availability.AvailConfigurator).FullName };
            configurator.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_050mcxc_html"));

            AddPushButton(mcxr, config, resourceDirDat, codeMCXR, "Setup", true, true);
            AddPushButton(mcxr, run, resourceDirDat, codeMCXR, "Run", true, true);
            // The separator splits setup and run from report viewing within the same panel.
            mcxr.AddSeparator();
            AddPushButton(mcxr, report, resourceDirDat, codeMCXR, "ViewReport", true, true);

            // Read once at startup, so changing the setting only takes effect the next time Revit
            // starts.
            bool addConfigurator = API.ServiceContainer.SettingService.GetSettings().ModelChecker.ShowConfigurator;
            // The && short-circuits, so the install check runs only when the setting is on.
            if (addConfigurator && API.ServiceContainer.ModelCheckerConfiguratorService.IsConfiguratorInstalled())
            {
                // Created after the model checker panel, so it sits directly to its right.
                RibbonPanel mcxc = application.CreateRibbonPanel(tabName, ModelChecker.API.Localization.MCResources.Ribbon_Configurator_PanelTitle);
                // Uses its own code MCXC, so its icons are Icon_R_MCXC_Launch_16.png and the
                // related files, still looked up in the model checker's Resources folder.
                AddPushButton(mcxc, configurator, resourceDirDat, "MCXC", "Launch", true, true);
            }
        }

        /// <summary>
        /// Builds the COBie panel from nine buttons, split into four groups by separators: family
        /// setup; project, contacts and the stacked import and export pair; zones, select and
        /// update; and spreadsheet creation. All buttons except family setup use AvailProjectOnly.
        /// </summary>
        private void AddPanelCEXR(UIControlledApplication application, string tabName)
        {
            RibbonPanel cexr = application.CreateRibbonPanel(tabName, Application_Title_CE_Short);
            // Any type from the COBie shell assembly gives the same folder; CmdContacts is used
            // here.
            GetDirectories(typeof(COBie.Revit.Shell.CmdContacts).Assembly, out string resourceDirCtrl,
                out string resourceDirDat);

            // The button with unique name
            const string codeCEXR = "CEXR";

            // The buttons
            Autodesk.Revit.UI.PushButtonData project = new PushButtonData($"{codeCEXR}_SetupProject",
                COBie.API.Localization.CobieResources.Label_SetupProject,
                resourceDirCtrl, typeof(COBie.Revit.Shell.CmdSetupProject).FullName)
            {
                ToolTip = COBie.API.Localization.CobieResources.Label_SetupTooltip,
                AvailabilityClassName = typeof(COBie.Revit.Shell.AvailProjectOnly).FullName
            };
            project.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_060cexr_html"));

            Autodesk.Revit.UI.PushButtonData contact = new PushButtonData($"{codeCEXR}_Contacts",
                COBie.API.Localization.CobieResources.Label_Contacts,
                resourceDirCtrl, typeof(COBie.Revit.Shell.CmdContacts).FullName)
            {
                ToolTip = COBie.API.Localization.CobieResources.Label_ContactsTooltip,
                AvailabilityClassName = typeof(COBie.Revit.Shell.AvailProjectOnly).FullName
            };
            contact.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_060cexr_html"));

            Autodesk.Revit.UI.PushButtonData import = new PushButtonData($"Import",
                COBie.API.Localization.CobieResources.Label_Import,
                resourceDirCtrl, typeof(COBie.Revit.Shell.CmdImportSettings).FullName)
            {
                ToolTip = COBie.API.Localization.CobieResources.Label_Import_Tooltip,
                AvailabilityClassName = typeof(COBie.Revit.Shell.AvailProjectOnly).FullName
            };
            import.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_060cexr_html"));

            Autodesk.Revit.UI.PushButtonData export = new PushButtonData($"{codeCEXR}_Export",
                COBie.API.Localization.CobieResources.Label_Export,
                resourceDirCtrl, typeof(COBie.Revit.Shell.CmdExportSettings).FullName)
            {
                ToolTip = COBie.API.Localization.CobieResources.Label_ExportTooltip,
                AvailabilityClassName = typeof(COBie.Revit.Shell.AvailProjectOnly).FullName
            };
            export.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_060cexr_html"));

            Autodesk.Revit.UI.PushButtonData zone = new PushButtonData($"{codeCEXR}_Zones",
                COBie.API.Localization.CobieResources.Label_Zones,
                resourceDirCtrl, typeof(COBie.Revit.Shell.CmdZones).FullName)
            {
                ToolTip = COBie.API.Localization.CobieResources.Label_ZonesTooltip,
                AvailabilityClassName = typeof(COBie.Revit.Shell.AvailProjectOnly).FullName
            };
            zone.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_060cexr_html"));

            Autodesk.Revit.UI.PushButtonData select = new PushButtonData($"{codeCEXR}_Select",
                COBie.API.Localization.CobieResources.Label_Select,
                resourceDirCtrl, typeof(COBie.Revit.Shell.CmdSelect).FullName)
            {
                ToolTip = COBie.API.Localization.CobieResources.Label_SelectTooltip,
                AvailabilityClassName = typeof(COBie.Revit.Shell.AvailProjectOnly).FullName
            };
            select.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_060cexr_html"));

            Autodesk.Revit.UI.PushButtonData update = new PushButtonData($"${codeCEXR}_Update",
                Label_Update,
                resourceDirCtrl, typeof(COBie.Revit.Shell.CmdUpdate).FullName)
            {
                ToolTip = COBie.API.Localization.CobieResources.Label_UpdateTooltip,
                AvailabilityClassName = typeof(COBie.Revit.Shell.AvailProjectOnly).FullName
            };
            update.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_060cexr_html"));

            Autodesk.Revit.UI.PushButtonData create = new PushButtonData($"{codeCEXR}_Create",
                COBie.API.Localization.CobieResources.Label_CreateSpreadsheetRibbon,
                resourceDirCtrl, typeof(COBie.Revit.Shell.CmdCreateSpreadsheet).FullName)
            {
                ToolTip = COBie.API.Localization.CobieResources.Label_CreateSpreadsheetRibbonTooltip,
                AvailabilityClassName = typeof(COBie.Revit.Shell.AvailProjectOnly).FullName
            };
            create.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_060cexr_html"));

            // Family setup uses AvailAlways instead of AvailProjectOnly, so a different
            // availability class decides when it is enabled.
            Autodesk.Revit.UI.PushButtonData fam = new PushButtonData($"{codeCEXR}_SetupFamilies",
                Ribbon_CommandName_SetupFamilies,
                resourceDirCtrl, typeof(COBie.Revit.Shell.CmdSetupFamilies).FullName)
            {
                ToolTip = COBie.API.Localization.CobieResources.Label_SetupTooltip,
                AvailabilityClassName = typeof(COBie.Revit.Shell.AvailAlways).FullName
            };
            fam.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://help.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_060cexr_html"));

            AddPushButton(cexr, fam, resourceDirDat, codeCEXR, "SetupFamilies", true, true);
            cexr.AddSeparator();
            AddPushButton(cexr, project, resourceDirDat, codeCEXR, "SetupProject", true, true);
            AddPushButton(cexr, contact, resourceDirDat, codeCEXR, "Contacts", true, true);
            // Stacked buttons are drawn small, so large images are turned off and only the 16 px
            // light and dark files such as Icon_R_CEXR_Import_16.png are loaded.
            AddStackedButtons(cexr, resourceDirDat, codeCEXR, false, true,
                new KeyValuePair<string, Autodesk.Revit.UI.PushButtonData>("Import", import),
                new KeyValuePair<string, Autodesk.Revit.UI.PushButtonData>("Export", export));
            // Separators go between groups, so moving a button across one changes its visual
            // group.
            cexr.AddSeparator();
            AddPushButton(cexr, zone, resourceDirDat, codeCEXR, "Zones", true, true);
            AddPushButton(cexr, select, resourceDirDat, codeCEXR, "Select", true, true);
            AddPushButton(cexr, update, resourceDirDat, codeCEXR, "Update", true, true);
            cexr.AddSeparator();
            AddPushButton(cexr, create, resourceDirDat, codeCEXR, "Create", true, true);
        }

        /// <summary>
        /// Builds the Info panel for this assembly's Help and About commands. The panel title
        /// DALTATRO is a fixed string, not a localized one. Both buttons are stacked and show only
        /// small icons.
        /// </summary>
        private void AddPanelInfo(UIControlledApplication application, string tabName)
        {
            RibbonPanel daltatro = application.CreateRibbonPanel(tabName, "DALTATRO");
            // The assembly is this class's own, so the icons come from the Resources folder next
            // to this add-in.
            GetDirectories(typeof(DALTATROApp).Assembly, out string resourceDirServer, out string resourceDirData);

            // The button with unique name
            const string codeDaltatro = "DALTATRO";

            // The buttons
            Autodesk.Revit.UI.PushButtonData help = new PushButtonData($"{codeDaltatro}_Help", Label_Help,
                resourceDirServer, typeof(CmdHelp).FullName)
            {
                ToolTip = Ribbon_CommandTooltip_DALTATROHelp
            };

            // Only About gets contextual help; Help has none attached.
            Autodesk.Revit.UI.PushButtonData about = new PushButtonData($"{codeDaltatro}_About", Label_About,
                resourceDirServer, typeof(CmdAbout).FullName)
            {
                ToolTip = Ribbon_CommandTooltip_AboutDALTATRO
            };
            about.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url,
                "https://interoperability.example/"));

            // Gives the icon file bases Help and About under code DALTATRO, for example
            // Icon_R_DALTATRO_Help_16.png.
            AddStackedButtons(daltatro, resourceDirData, codeDaltatro, false, true,
                new KeyValuePair<string, Autodesk.Revit.UI.PushButtonData>("Help", help),
                new KeyValuePair<string, Autodesk.Revit.UI.PushButtonData>("About", about));
        }

        /// <summary>
        /// Get the directory of this executing assembly (DLL)
        /// </summary>
        /// <param name="assembly">The assembly to look for</param>
        /// <param name="executingDll">Path plus dll name of this assembly (DLL)</param>
        /// <param name="resourceDirectory">Relative path to the resources</param>
        /// <exception cref="ArgumentNullException">When an invalid assembly is specified</exception>
        /// <exception cref="InvalidOperationException">When failed to find directory</exception>
        private void GetDirectories(System.Reflection.Assembly assembly, out string executingDll,
            out string resourceDirectory)
        {
            // parameter check
            if (assembly == null)
            {
                // A null assembly is rejected before Location is read.
                throw new ArgumentNullException(nameof(assembly));
            }

            // Location is the full file path; for an assembly loaded from bytes it is empty, which
            // the check below rejects.
            executingDll = assembly.Location;
            string executingDir = System.IO.Path.GetDirectoryName(executingDll);

            // Parameter check
            if (string.IsNullOrEmpty(executingDir) || string.IsNullOrEmpty(executingDll))
            {
                // GetDirectoryName returns null for a root path and the result is empty when
                // Location is empty; both cases end here with an exception, not a bad path.
                throw new InvalidOperationException("Failed to get executing directory and dll");
            }

            // For an assembly at <dir>\Mod.dll this yields <dir>\Resources; the folder is not
            // checked for existence.
            resourceDirectory = System.IO.Path.Combine(executingDir, "Resources");
        }

        /// <summary>
        /// Define two or three stacked buttons
        /// </summary>
        /// <param name="pnl">The panel containing the buttons</param>
        /// <param name="resourceDirectory">The directory containing the icons</param>
        /// <param name="applicationCode">The application ID</param>
        /// <param name="useLargeImage">Should the large image be used?</param>
        /// <param name="useSmallImage">Should the small image be used?</param>
        /// <param name="data1">data of the first button</param>
        /// <param name="data2">data of the second button</param>
        /// <param name="data3">data of the third button</param>
        private void AddStackedButtons(RibbonPanel pnl, string resourceDirectory, string applicationCode,
            bool useLargeImage, bool useSmallImage,
            KeyValuePair<string, Autodesk.Revit.UI.PushButtonData> data1,
            KeyValuePair<string, Autodesk.Revit.UI.PushButtonData> data2,
            KeyValuePair<string, Autodesk.Revit.UI.PushButtonData>? data3 = null)
        {
            // The caller's order of data1 to data3 sets the top-to-bottom order of the stack. The
            // returned items are indexed in the same order, which the loops below rely on.
            IList<RibbonItem> stackedItems;
            // data3 is a nullable KeyValuePair, so a third button is stacked only when the caller
            // passes one. Its pair is reached through .Value, and its button data through
            // .Value.Value.
            if (data3 != null)
            {
                // Revit's AddStackedItems takes two or three items, which is why this method
                // offers exactly those two forms.
                stackedItems = pnl.AddStackedItems(data1.Value, data2.Value, data3.Value.Value);
            }
            else
            {
                stackedItems = pnl.AddStackedItems(data1.Value, data2.Value);
            }

            // The cast holds because only PushButtonData is passed in, so each stacked item is a
            // PushButton.
            AddRibbonButton((PushButton)stackedItems[0], resourceDirectory, applicationCode, data1.Key,
                useLargeImage, useSmallImage);
            AddRibbonButton((PushButton)stackedItems[1], resourceDirectory, applicationCode, data2.Key, useLargeImage,
                useSmallImage);
            if (data3 != null)
            {
                AddRibbonButton((PushButton)stackedItems[2], resourceDirectory, applicationCode, data3.Value.Key,
                    useLargeImage, useSmallImage);
            }
        }

        /// <summary>
        /// Add Pushbutton to ribbon
        /// </summary>
        /// <param name="pnl">Ribbon panel that contains the button</param>
        /// <param name="data">Button data</param>
        /// <param name="resourceDirectory">Resource directory</param>
        /// <param name="applicationCode">Used for naming the application. For example EDTR for Equipment Data</param>
        /// <param name="fileBase">Used for naming the button. For example Assign</param>
        /// <param name="useLargeImage">Should large image be loaded?</param>
        /// <param name="useSmallImage">Should small image be loaded?</param>
        private void AddPushButton(RibbonPanel pnl, Autodesk.Revit.UI.PushButtonData data, string resourceDirectory, string applicationCode, string fileBase, bool useLargeImage, bool useSmallImage)
        {
            // AddItem returns a RibbonItem; the cast to PushButton holds because the data is
            // PushButtonData.
            PushButton button = (PushButton)pnl.AddItem(data);
            // The button is placed before its icons are recorded, so it appears without an image
            // until UpdateRibbonBasedOnTheme runs.
            AddRibbonButton(button, resourceDirectory, applicationCode, fileBase, useLargeImage, useSmallImage);
        }

        /// <summary>
        /// Add Pushbutton to ribbon
        /// </summary>
        /// <param name="button">Ribbon button</param>
        /// <param name="resourceDirectory">Resource directory</param>
        /// <param name="fileBase">Used for naming the button. For example Assign</param>
        /// <param name="applicationCode">Used for naming the application. For example EDTR for Equipment Data</param>
        /// <param name="useLargeImage">Should large image be loaded?</param>
        /// <param name="useSmallImage">Should small image be loaded?</param>
        private void AddRibbonButton(PushButton button, string resourceDirectory, string applicationCode, string fileBase, bool useLargeImage, bool useSmallImage)
        {
            // Pairs the live button with its image sets so a theme change can swap icons later
            // without rebuilding the ribbon.
            var buttonConfig = new DataModel.RibbonButtonConfig(button);

            // Small images are 16 px; both light and dark versions are loaded now, so a theme
            // switch needs no file access.
            if (useSmallImage)
            {
                System.Windows.Media.Imaging.BitmapImage light = GetRibbonImage(resourceDirectory, applicationCode, fileBase, false, false);
                System.Windows.Media.Imaging.BitmapImage dark = GetRibbonImage(resourceDirectory, applicationCode, fileBase, false, true);

                buttonConfig.Image = new DataModel.RibbonImageData(light, dark);
            }

            // When useLargeImage is false, LargeImage stays null and the theme update skips it.
            if (useLargeImage)
            {
                System.Windows.Media.Imaging.BitmapImage light = GetRibbonImage(resourceDirectory, applicationCode, fileBase, true, false);
                System.Windows.Media.Imaging.BitmapImage dark = GetRibbonImage(resourceDirectory, applicationCode, fileBase, true, true);

                buttonConfig.LargeImage = new DataModel.RibbonImageData(light, dark);
            }

            // Every button handled here joins the shared list; a button added in any other way
            // never gets theme icons.
            _ribbonButtons.Add(buttonConfig);           
        }

        /// <summary>
        /// Form a file path to an icon and load it as image
        /// </summary>
        /// <param name="resourceDirectory">Name of the directory containing the images on disk</param>
        /// <param name="applicationCode">The application code, for example EDTR</param>
        /// <param name="fileBase">The base of the file name like Assign</param>
        /// <param name="largeImage">Should large image be used?</param>
        /// <param name="dark">Should dark image be used?</param>
        /// <returns>The image loaded from the file</returns>
        private System.Windows.Media.Imaging.BitmapImage GetRibbonImage(string resourceDirectory, string applicationCode, string fileBase, bool largeImage, bool dark)
        {
            // Large selects 32 px and small 16 px; dark adds the suffix _Dark.
            string size = largeImage ? "32" : "16";
            string darkLiteral = dark ? "_Dark" : string.Empty;

            // For code CEXR, base Zones, large and dark, this gives Icon_R_CEXR_Zones_32_Dark.png;
            // for small and light, Icon_R_CEXR_Zones_16.png.
            string icon = $"Icon_R_{applicationCode}_{fileBase}_{size}{darkLiteral}.png";
            string file = System.IO.Path.Combine(resourceDirectory, icon);
            // The Uri is absolute, built from the combined resource path, so the file is read from
            // disk rather than from embedded resources.
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(file, UriKind.Absolute));
        }

        /// <summary>
        /// Sets each recorded button's small and large image to the light set under the Light
        /// theme. Any other theme gets the dark set.
        /// </summary>
        private void UpdateRibbonBasedOnTheme()
        {
            foreach (var config in _ribbonButtons)
            {
                // The theme is read again for each button; all buttons see the same value within
                // one pass.
                bool themeIsLight = Autodesk.Revit.UI.UIThemeManager.CurrentTheme == Autodesk.Revit.UI.UITheme.Light;
                // Buttons recorded without small images keep whatever image they already have.
                if (config.Image != null)
                {
                    config.Button.Image = themeIsLight ? config.Image.LightImage : config.Image.DarkImage;
                }
                if (config.LargeImage != null)
                {
                    config.Button.LargeImage = themeIsLight ? config.LargeImage.LightImage : config.LargeImage.DarkImage;
                }
            }
        }


        /// <summary>
        /// Handles the failure to load an assembly in the current AppDomain when the local Directory contains the assembly
        /// </summary>
        /// <returns>The loaded assembly or null</returns>
        // handle exceptions is handled by the runtime.
        [System.ComponentModel.Localizable(false)]
        private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Only this add-in's own folder is searched, whichever assembly failed to resolve and
            // whoever requested it.
            string appDir = System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location);

            // Get first part of assembly name
            if (string.IsNullOrEmpty(args.Name) || !args.Name.Contains(","))
            {
                // Bail out. This happens I.E. when a resource is missing.
                return null;
            }
            int index = args.Name.IndexOf(",", StringComparison.Ordinal);

            // Guard clause
            if ((index <= 0) || string.IsNullOrEmpty(appDir))
            {
                // An index of zero means the name starts with a comma and has no simple name; a
                // null or empty folder means there is nowhere to look. Both cases return null so
                // the runtime reports its normal load failure.
                return null;
            }

            // From the example above this yields Foo.Bar.dll; version, culture and key token are
            // dropped, so whatever file of that name is in the folder is loaded.
            string cobieAssemblyFileName = args.Name.Substring(0, index) + ".dll";
            string cobieApp = System.IO.Path.Combine(appDir, cobieAssemblyFileName);

            // Check if CobieApp exist
            if (!System.IO.File.Exists(cobieApp))
            {
                // Returning null lets other resolve handlers or the default failure take over.
                return null;
            }

            // Load and return if CobieApp exist
            System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(cobieApp);
            return assembly;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Filled by AddRibbonButton during startup and read by UpdateRibbonBasedOnTheme on every
        /// theme change; it is the only link from a button to its icon sets.
        /// </summary>
        private readonly List<DataModel.RibbonButtonConfig> _ribbonButtons = new List<DataModel.RibbonButtonConfig>();

        // External Events
        private ExternalEvent _eventRASSync;
        /// <summary>
        /// These fields keep the room and area external events reachable after RegisterRASR
        /// returns; its delegates read them when they raise the events.
        /// </summary>
        private ExternalEvent _eventRASConfig;
        #endregion
    }
}
