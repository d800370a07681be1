/*
 * Lets the user build or edit a shared parameter configuration and saves it as an XML file.
 * Execute wires up the same services as the import command, except for the binding service, and
 * passes them to the setup view model. Once the setup window is confirmed, the configuration's own
 * file path is used; when it has none, a save dialog asks for one. The repository then writes the
 * configuration there and a message box shows the path. Any exception turns into an error box and
 * a Failed result.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.SharedParameters.API.DataModel;
using JALRANIX.DALTATRO.SharedParameters.API.Localization;
using JALRANIX.DALTATRO.SharedParameters.API.Services.Implementation;
using JALRANIX.DALTATRO.SharedParameters.Core.UI;
using JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;
using DALTATRO.Common.RevitAPI;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Win32;
using System;

namespace JALRANIX.DALTATRO.SharedParameters.Revit.Commands
{
    /// <summary>
    /// Declares manual transaction mode; this command reads nothing from the active document and
    /// makes no changes to it.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdSetup : IExternalCommand
    {
        /// <summary>
        /// Returns Failed when the setup window is not confirmed, Cancelled when the save dialog is
        /// dismissed, Succeeded once the file is saved, and Failed after any exception.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            int currentYear = 2026;

            //Build tool setting
            var settings = ServiceContainer.SettingService.GetSettings().SharedParameters;
            var configurationService = new ConfigurationService();
            var recentFileService = new RecentFileService("SPTR");

            var listLocalizationSevice = new ListValueLocalizer();
            var revitParameterTypeService = new RevitParameterTypeService();
            var sharedParameterService = new global::DALTATRO.Common.RevitAPI.Services.Implementation.SharedParameterService(commandData.Application.Application, revitParameterTypeService, currentYear);

            var revitParameterGroupService = new Common.API.Services.Implementation.RevitParameterGroupService(listLocalizationSevice);
            var builtInCategoryRepository = new BuiltInCategoryRepository();
            var configRepository = new SharedParameterConfigRepository(
                    new ConfigTranslatorXml(
                        revitParameterGroupService,
                        builtInCategoryRepository
                    )
                );
            var configInfoService = new ConfigInfoService<SharedParameterConfiguration>(configRepository, "SPTR");
            var configurationServiceLocal = new ConfigurationServiceLocal(settings.LocalDbFolders, configInfoService);

            try
            {
                // Launch Setup window
                var vm = new ConfigSetupVM(
                    settings,
                    configurationService,
                    configurationServiceLocal,
                    recentFileService,
                    configInfoService,
                    sharedParameterService,
                    configRepository,
                    revitParameterGroupService,
                    builtInCategoryRepository
                );
                var win = new Wnd_Setup(vm);
                if(win.ShowDialog() != true)
                {
                    return Result.Failed;
                }

                // Get path of Config
                string configPath;
                // A configuration whose path is null or empty needs the user to choose a target.
                // One that already has a path is saved back to it without any prompt.
                if (string.IsNullOrEmpty(vm.Config.FilePath))
                {
                    // Show save file dialog
                    var fileDialog = new SaveFileDialog
                    {
                        AddExtension = true,
                        CheckPathExists = true,
                        DefaultExt = ".xml",
                        DereferenceLinks = true,
                        Title = CommonResources.Dialog_Title_SaveConfig,
                        OverwritePrompt = true,
                        Filter = "XML Files (*.xml)|*.xml"
                    };
                    // AddExtension together with DefaultExt appends .xml when the typed name lacks
                    // it, and OverwritePrompt asks before an existing file is replaced.
                    var fileDialogResult = fileDialog.ShowDialog();
                    if(fileDialogResult != true)
                    {
                        return Result.Cancelled;
                    }

                    configPath = fileDialog.FileName;
                }
                else
                {
                    // The null-forgiving operator holds here because the check above excluded null
                    // and empty paths.
                    configPath = vm.Config.FilePath!;
                }

                // Save to local store
                configRepository.SaveConfig(vm.Config, configPath);
                // Reached only after SaveConfig returns; a failed write throws into the catch
                // below instead.
                AutodeskMessagebox.Show(
                    CommonResources.Application_Title_SPTR_Short,
                    SharedParametersResources.Label_ConfigSavedTitle,
                    string.Format(SharedParametersResources.Label_ConfigSavedDescription, configPath),
                    AutodeskMessagebox.AutodeskMessageboxImages.Success,
                    messageboxCode: AutodeskMessagebox.AutodeskMessageboxResults.OK,
                    defaultCode: AutodeskMessagebox.AutodeskMessageboxResults.OK
                );

                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // The catch shows the exception text under a fixed English title and reports
                // Failed to Revit.
                AutodeskMessagebox.Show(
                    CommonResources.Application_Title_SPTR_Short,
                    "Failed to setup Shared Parameters",
                    ex.Message,
                    AutodeskMessagebox.AutodeskMessageboxImages.Error,
                    messageboxCode: AutodeskMessagebox.AutodeskMessageboxResults.OK,
                    defaultCode: AutodeskMessagebox.AutodeskMessageboxResults.OK
                );
                return Result.Failed;
            }

        }
    }
}
