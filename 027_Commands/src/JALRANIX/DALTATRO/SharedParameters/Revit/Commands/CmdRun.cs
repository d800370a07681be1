/*
 * Imports the shared parameters of a chosen configuration into the active Revit document. Execute
 * builds its services by hand, shows the run window, and loads the selected configuration file
 * through the XML-backed repository. It writes those parameters to a temporary shared parameter
 * file, points Revit at that file, then binds them inside one transaction: to the family when the
 * document is a family, and to the project otherwise. A message box reports the imported count and
 * any warnings, or the error, and the finally block puts the user's own shared parameter file back
 * on every exit path.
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
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace JALRANIX.DALTATRO.SharedParameters.Revit.Commands
{
    /// <summary>
    /// Manual mode lets the command open its own Transaction below; Revit does not start one for
    /// it.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdRun : IExternalCommand
    {
        /// <summary>
        /// Returns Cancelled when the window is not confirmed, Failed after an error box on any
        /// exception, and Succeeded after the import report; each of these paths passes through the
        /// finally block.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The same year value is given to both the shared parameter service and the binding
            // service.
            int currentYear = 2026;

            var revitApp = commandData.Application.Application;
            var doc = commandData.Application.ActiveUIDocument.Document;

            //Build tool setting
            var settings = ServiceContainer.SettingService.GetSettings().SharedParameters;
            var configurationService = new ConfigurationService();
            var recentFileService = new RecentFileService("SPTR");

            var listLocalizationSevice = new ListValueLocalizer();
            var revitParameterTypeService = new RevitParameterTypeService();
            
            var sharedParameterService = new global::DALTATRO.Common.RevitAPI.Services.Implementation.SharedParameterService(commandData.Application.Application, revitParameterTypeService, currentYear);
            
            var revitParameterGroupService = new Common.API.Services.Implementation.RevitParameterGroupService(listLocalizationSevice);
            var sharedParameterBindingService = new global::DALTATRO.Common.RevitAPI.Services.Implementation.SharedParameterBindingService(currentYear, revitParameterGroupService);

            var builtInCategoryRepository = new BuiltInCategoryRepository();
            // The repository reads configurations through the XML translator, which is given the
            // group service and the category repository.
            var configRepository = new SharedParameterConfigRepository(
                    new ConfigTranslatorXml(
                        revitParameterGroupService, 
                        builtInCategoryRepository
                    )
                );
            // Shares the repository with the window's view model, and uses the same "SPTR" key as
            // the recent file service.
            var configInfoService = new ConfigInfoService<SharedParameterConfiguration>(configRepository, "SPTR");
            var configurationServiceLocal = new ConfigurationServiceLocal(settings.LocalDbFolders, configInfoService);

            // Saved before anything changes, so the finally block can restore the user's shared
            // parameter file whichever path Execute takes, including a cancel.
            var oldSPPath = revitApp.SharedParametersFilename;

            try
            {
                // Display window
                var vm = new RunVM(configurationService, configurationServiceLocal, recentFileService, settings, configInfoService);

                var win = new Wnd_Run(vm);
                var result = win.ShowDialog();
                // ShowDialog returns a nullable bool, so both false and null end here, and the
                // finally block still resets the shared parameter file.
                if (result != true)
                {
                    return Result.Cancelled;
                }

                // Import Parameters
                var rnd = new Random();
                // Next(1000, 9999) yields 1000 to 9998, which gives a name such as
                // DALTATRO_TEMP_SP_4821.txt in the user's temp folder.
                var spTempFilePath = Path.Combine(Path.GetTempPath(), $"DALTATRO_TEMP_SP_{rnd.Next(1000,9999)}.txt");
                
                // Checked before anything is written. The exception is caught below and shown as
                // the failure message.
                if(vm.SelectedConfig?.FilePath == null)
                {
                    throw new InvalidOperationException("Selected config or file path was null");
                }

                // Loads the full configuration by its path. A null result becomes an error in the
                // same way as the check above.
                var cfg = configRepository.GetConfig(vm.SelectedConfig.FilePath);
                if(cfg == null)
                {
                    throw new InvalidOperationException("Could not find config");
                }

                // Order matters here. The file must exist before SharedParametersFilename points
                // at it, and OpenSharedParameterFile reads whatever path is set, so spFile holds
                // exactly the configured definitions.
                sharedParameterService.WriteSharedParameterFile(spTempFilePath, cfg.Parameters.Select(x => x.Parameter));
                revitApp.SharedParametersFilename = spTempFilePath;
                var spFile = revitApp.OpenSharedParameterFile();

                int importCount = 0;
                // Declared outside the transaction because both branches fill it through out and
                // it is read after the commit.
                List<string> warnings;
                // If a binding call throws, the using block disposes the transaction without
                // Commit, so Revit rolls back the bindings made so far.
                using (var t = new Transaction(doc, SharedParametersResources.TransationName_BindSharedParameters))
                {
                    t.Start();
                    if (doc.IsFamilyDocument)
                    {
                        // Only parameters whose categories include the family's own category are
                        // bound; the rest are reported in a warning.
                        var targetCategory = doc.OwnerFamily.FamilyCategoryId.GetIdNumericValue();
                        var cfgPars = cfg.Parameters.Where(x => x.Categories.Any(b => b.Id == targetCategory)).ToList();
                        
                        sharedParameterBindingService.BindToFamily(
                                doc,
                                spFile,
                                cfgPars,
                                out warnings,
                                out var skipped
                            );
                        // For example, 10 configured parameters with 7 matching the family
                        // category and 2 skipped by the binder give an importCount of 5.
                        importCount = cfgPars.Count - skipped.Count;

                        // With the same numbers, the 3 parameters that do not match the category
                        // are named in one comma-separated warning added to the binder's list.
                        if(cfgPars.Count < cfg.Parameters.Count)
                        {
                            var notImportedTitles = string.Join(", ", cfg.Parameters.Except(cfgPars).Select(x => x.Parameter.Name));
                            warnings.Add(string.Format(SharedParametersResources.Warning_IrrelevantParametersSkipped, notImportedTitles));                         
                        }
                    }
                    else
                    {
                        sharedParameterBindingService.BindToProject(
                                doc,
                                spFile,
                                cfg.Parameters,
                                out warnings,
                                out var skipped
                            );
                        // Projects get every configured parameter, so the count is the total minus
                        // the ones the binder skipped.
                        importCount = cfg.Parameters.Count - skipped.Count;
                    }
                    t.Commit();
                }

                // The count is shown even when it is zero. Warnings are appended to the same text
                // rather than shown in a separate box.
                var successMsg = string.Format(SharedParametersResources.Label_ParameterImportCount, importCount);
                if (warnings.Any())
                {
                    successMsg += string.Format(SharedParametersResources.Label_ParameterImportWarnings, string.Join("\\n", warnings));
                }
                AutodeskMessagebox.Show(
                    CommonResources.Application_Title_SPTR_Short,
                    SharedParametersResources.Label_ParameterImportSuccess,
                    successMsg,
                    AutodeskMessagebox.AutodeskMessageboxImages.Success,
                    messageboxCode: AutodeskMessagebox.AutodeskMessageboxResults.OK,
                    defaultCode: AutodeskMessagebox.AutodeskMessageboxResults.OK
                );

                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                AutodeskMessagebox.Show(
                    CommonResources.Application_Title_SPTR_Short,
                    SharedParametersResources.Label_ParameterImportFailed,
                    ex.Message,
                    AutodeskMessagebox.AutodeskMessageboxImages.Error,
                    messageboxCode: AutodeskMessagebox.AutodeskMessageboxResults.OK,
                    defaultCode: AutodeskMessagebox.AutodeskMessageboxResults.OK
                );
                return Result.Failed;
            }
            finally
            {
                // Runs on success, cancel and failure alike: Revit's shared parameter path is set
                // back to the saved value and reopened, so the user's own file is active again.
                revitApp.SharedParametersFilename = oldSPPath;
                revitApp.OpenSharedParameterFile();
            }
        }


    }
}
