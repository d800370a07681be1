using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.Core;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation;
using System.Windows.Interop;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.ExCommands
{
    /// <summary>
    /// Picks the check set of the active model and which of its checks run. The model keeps only
    /// the check set's path and the run state; the check set file itself is not written.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdSetup : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            var settings = ServiceContainer.SettingService.GetSettings().ModelChecker;
            var checkSetService = new CheckSetProviderService(new PreBuiltOptionsService());

            IFileLocationRepository locationRepository;
            IRunStateRepository runStateRepository;
            try
            {
                locationRepository = new FileLocationRepository(doc);
                runStateRepository = new RunStateRepository(doc);
            }
            catch (Exception x)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_ReadFailed, x.Message,
                    AutodeskMessagebox.AutodeskMessageboxImages.Error);
                return Result.Failed;
            }

            // A stored set that can no longer be read is reported, and the window then asks for
            // another one.
            CheckSet checkSet = null;
            try
            {
                checkSet = GetStoredCheckSet(checkSetService, locationRepository, runStateRepository);
            }
            catch (Exception x)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_ConfigReadFailed, x.Message,
                    AutodeskMessagebox.AutodeskMessageboxImages.Warning);
            }

            var vm = new ConfigureWindowVM(checkSet, checkSetService, new ConfigurationService(), settings);
            vm.SaveCheckSet += args => SaveSetup(args, locationRepository, runStateRepository);
            vm.SetRunState += set => ApplyRunState(set, runStateRepository);

            var dlg = new Wnd_Configure(vm);
            new WindowInteropHelper(dlg).Owner = commandData.Application.MainWindowHandle;
            dlg.ShowDialog();
            return Result.Succeeded;
        }

        /// <summary>
        /// The check set stored for the model with its run state applied, or null when the model
        /// names none.
        /// </summary>
        public static CheckSet GetStoredCheckSet(ICheckSetProviderService checkSetService, IFileLocationRepository locationRepository, IRunStateRepository runStateRepository)
        {
            string path = locationRepository.GetCurrentFileLocation();
            if (string.IsNullOrWhiteSpace(path))
                return null;

            CheckSet checkSet = checkSetService.GetCheckSet(path);
            ApplyRunState(checkSet, runStateRepository);
            return checkSet;
        }

        public static void ApplyRunState(CheckSet checkSet, IRunStateRepository runStateRepository)
        {
            RunState state = runStateRepository.GetRunState();
            if (state != null)
                ModelChecker.API.Utility.SetCheckSetFromRunState(checkSet, state);
        }

        /// <summary>
        /// Stores the check set's path and run state in the model. A failure keeps the window open.
        /// </summary>
        public static void SaveSetup(SaveCheckSetArguments args, IFileLocationRepository locationRepository, IRunStateRepository runStateRepository)
        {
            try
            {
                locationRepository.SaveFileLocation(args.CheckSet.FilePath);
                runStateRepository.SaveRunState(GetRunState(args.CheckSet));
                args.CheckSet.CleanAll();
            }
            catch (Exception x)
            {
                args.CancelWindowClose = true;
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, CommonResources.Warning_FailedTitle,
                    string.Format(MCResources.Warning_SaveFailed, x.Message), AutodeskMessagebox.AutodeskMessageboxImages.Error);
            }
        }

        /// <summary>
        /// One entry per heading, section and check with its checked and expanded state; checks also
        /// keep the values of their user-defined filters.
        /// </summary>
        public static RunState GetRunState(CheckSet checkSet)
        {
            var state = new RunState();
            foreach (Heading heading in checkSet.Headings)
            {
                state.StructureItems.Add(GetStateItem(heading));
                foreach (Section section in heading.Sections)
                    AddSection(state, section);
            }
            return state;
        }

        private static void AddSection(RunState state, Section section)
        {
            state.StructureItems.Add(GetStateItem(section));
            foreach (Check check in section.Checks)
            {
                var item = GetStateItem(check);
                item.Filters.AddRange(check.Filters.Where(x => x.FieldIsUserDefined).Select(x => new RunStateFilter(x.Id, x.Value ?? string.Empty)));
                state.StructureItems.Add(item);
            }
            foreach (Section subSection in section.SubSections)
                AddSection(state, subSection);
        }

        private static RunStateStructureItem GetStateItem(StructureItem item)
        {
            return new RunStateStructureItem(item.Id) { IsChecked = item.IsChecked, IsExpanded = item.IsExpanded };
        }
    }
}
