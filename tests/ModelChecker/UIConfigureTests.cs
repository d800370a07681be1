/*
 * xUnit tests for the model checker's configure window, configurator save path, wizard options and
 * batch run commands. They use in-memory stores and check set files in unique temp folders. The
 * first test saves a set, records its location and run state, then reloads it through the setup
 * command. The second writes a check into a section, saves it and reads the file back. The last
 * two check wizard text substitution and when the batch run and add-current commands are enabled.
 */
using Xunit;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.Core;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using JALRANIX.DALTATRO.ModelChecker.Core.Wizard;
using JALRANIX.DALTATRO.ModelChecker.Revit.ExCommands;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;

namespace DALTATRO.Tests.ModelChecker;

public class UIConfigureTests
{
    /// <summary>
    /// Each test gets a fresh instance, so every test has its own service; saves and reads in all
    /// tests go through it.
    /// </summary>
    private readonly CheckSetProviderService _service = new(new PreBuiltOptionsService());

    /// <summary>
    /// The model's two stores (check set location and run state), kept in memory.
    /// </summary>
    private class ModelStore : IFileLocationRepository, IRunStateRepository
    {
        public string Location;
        public RunState State;
        public string GetCurrentFileLocation() => Location;
        public void SaveFileLocation(string path) => Location = path;
        public void SaveRunState(RunState runState) => State = runState;
        public RunState GetRunState() => State;
    }

    /// <summary>
    /// xUnit builds a new class instance per test, so the shared model state is set up again before
    /// each test.
    /// </summary>
    public UIConfigureTests() => McModel.InitShared();

    [Fact]
    public void Setup_save_stores_location_and_run_state_that_the_next_setup_reapplies()
    {
        // A check set with an added section and a check whose filter value is left to the user.
        var set = McModel.NewCheckSet();
        var heading = set.Headings[0];
        var section = new Section(heading, null) { Name = "2", Title = "Doors", IsChecked = true };
        heading.AddSection(section);
        var check = McModel.Custom(set, "Door marks", ResultConditions.CountAndList);
        var filter = McModel.Add(check, Categories.Parameter, "Mark", Conditions.Equals, "D1");
        filter.FieldIsUserDefined = true;
        filter.FieldTitle = "Door mark";
        section.AddCheck(check);
        // The GUID folder keeps runs from writing to the same file.
        set.FilePath = Path.Combine(Path.GetTempPath(), "mc-ui-" + Guid.NewGuid(), "set.xml");
        _service.SaveCheckSet(set, set.FilePath);

        var vm = new ConfigureWindowVM(set, _service, new ConfigurationService(), new SettingsModelChecker());
        var store = new ModelStore();
        SaveCheckSetArguments saved = null;
        // The handler records the arguments it receives and routes both stores to the same
        // ModelStore, so the assertions can read location and run state from one object.
        vm.SaveCheckSet += args => CmdSetup.SaveSetup(saved = args, store, store);
        // Sections[1] is the section added above and Filters[1] the user-defined filter, so this
        // edit is the one the run state should keep.
        vm.CheckSet.Headings[0].Sections[1].Checks[0].Filters[1].Value = "D2";
        vm.CheckSet.Headings[0].Sections[0].Checks[1].IsChecked = false;
        vm.CmdSave.Execute(null);

        Assert.Same(set, saved.CheckSet);
        // One assertion covers both conditions: the save must not cancel closing the window and
        // must leave nothing dirty.
        Assert.False(saved.CancelWindowClose || set.AreAnyDirty());
        Assert.Equal(set.FilePath, store.Location);
        var stored = store.State.StructureItems.Single(x => x.ID == check.Id);
        // Only the user-defined filter is stored for the check, carrying the edited value.
        Assert.Equal((filter.Id, "D2"), (stored.Filters.Single().ID, stored.Filters.Single().Value));

        // Reopening starts from the file at the stored location and applies the stored run state,
        // so the unchecked check and the filter value "D2" come back.
        var reopened = CmdSetup.GetStoredCheckSet(_service, store, store);
        Assert.False(reopened.Headings[0].Sections[0].Checks[1].IsChecked);
        Assert.Equal("D2", reopened.Headings[0].Sections[1].Checks[0].Filters[1].Value);
    }

    [Fact]
    public void Configurator_open_add_and_save_go_through_the_check_set_service()
    {
        // ConfiguratorVM builds a WizardVM (WPF icons and margins) in its constructor, so the
        // steps it takes on open, add (AddAdvanced; the editors' Save adds too) and save (Save)
        // are run on the service here.
        var path = Path.Combine(Path.GetTempPath(), "mc-ui-" + Guid.NewGuid(), "set.xml");
        _service.SaveCheckSet(McModel.NewCheckSet(), path);
        var set = _service.GetCheckSet(path);

        var check = McModel.Custom(new CheckSet(), "Doors", ResultConditions.CountOnly);
        check.IsCheckedDefault = false; // as the editors and the wizard build a check
        // The check is built against a throwaway set and then attached to the loaded one.
        check.SetNewCheckSet(set);
        set.AddCheckToUnused(check);
        // Unused checks are not written to the file; the structure tab drops them into a section.
        check.ParentSection.Checks.Remove(check);
        set.Headings[0].Sections[0].AddCheck(check);
        // A null path saves to the set's own file, which is read back below.
        _service.SaveCheckSet(set, null);

        var read = _service.GetCheckSet(path);
        // The two pre-built checks stay in order and the new check comes last.
        Assert.Equal(new[] { "Walls marked W", "Tall walls", "Doors" }, read.Headings[0].Sections[0].Checks.Select(x => x.Name));
        Assert.True(read.Headings[0].Sections[0].Checks[2].IsChecked);
    }

    [Fact]
    public void A_wizard_option_answers_with_the_room_or_space_last_chosen()
    {
        var option = new Option { PrimaryText = "Check <RoomOrSpace> names" };
        option.SetRoomOrSpace(WizardEnums.RoomSpaceOptions.Room);
        // The second choice must win in both the text and the answer arguments.
        option.SetRoomOrSpace(WizardEnums.RoomSpaceOptions.Space);

        Assert.Equal(("Check SPACE names", WizardEnums.RoomSpaceOptions.Space), (option.PrimaryText, option.AnswerArgs));
    }

    [Fact]
    public void The_run_options_refuse_an_empty_file_list()
    {
        // With no files listed, running is refused.
        Assert.False(new BatchVM().CmdRun.CanExecute(null));

        var vm = new BatchVM("/models/Tower_A.rvt") { CurrentFilePath = "/models/Tower_A.rvt" };
        Assert.True(vm.CmdRun.CanExecute(null));
        // Adding the current file is refused here because that file is already in the list.
        Assert.False(vm.CmdAddCurrent.CanExecute(null));
    }
}
