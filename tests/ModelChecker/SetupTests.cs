/*
 * Round-trips check sets through CheckSetProviderService. One test saves the set built by
 * McModel.NewCheckSet to a temporary XML file and reads it back. One feeds an older XML layout
 * without ids straight to GetCheckSet. One expects an unrecognised result condition to throw. All
 * tests use one service built over PreBuiltOptionsService, and each reads only what it made
 * itself, so they do not depend on each other's order.
 */
using Xunit;
using System.Xml;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;

namespace DALTATRO.Tests.ModelChecker;

public class SetupTests
{
    private readonly CheckSetProviderService _service = new(new PreBuiltOptionsService());

    [Fact]
    public void A_saved_check_set_reads_back_equal()
    {
        var set = McModel.NewCheckSet();
        // A new GUID-named folder keeps runs apart; the folder does not exist yet, so SaveCheckSet
        // has to create it for the read below to succeed.
        var path = Path.Combine(Path.GetTempPath(), "mc-setup-" + Guid.NewGuid(), "set.xml");
        _service.SaveCheckSet(set, path);

        var read = _service.GetCheckSet(path);
        // A file just read back should be in the current format and hold no unsaved edits.
        Assert.True(read.FileFormatIsCurrent && !read.AreAnyDirty());
        Assert.Equal(("QA", "Tester", path), (read.Title, read.Author, read.FilePath));
        var section = read.Headings.Single().Sections.Single();
        // The section id must survive the save, not be regenerated on read.
        Assert.Equal(set.Headings[0].Sections[0].Id, section.Id);
        Assert.Equal("Files", section.SubSections.Single().Title);
        var marked = section.Checks[0];
        Assert.Equal(("Walls marked W", ResultConditions.FailMatchingElements, "Walls must not be marked W"), (marked.Name, marked.ResultCondition, marked.FailureMessage));
        var filter = marked.Filters[1];
        Assert.Equal((Categories.Parameter, "Mark", Conditions.Contains, "W"), (filter.Category, filter.Property, filter.Condition, filter.Value));
        var fileName = section.SubSections[0].Checks.Single();
        // The options must come back as the OptionsFileName type, not only as some options object,
        // or IsType fails before the pattern is compared.
        Assert.Equal("^Tower_[A-Z]$", Assert.IsType<OptionsFileName>(fileName.PrebuiltOptions).FileNamePattern);
    }

    [Fact]
    public void An_older_file_without_ids_is_read_and_marked_for_upgrade()
    {
        var xml = new XmlDocument();
        // The older layout uses CheckName, CheckType, FailureCondition and the Heirarchy category,
        // and carries no Id attributes anywhere.
        xml.LoadXml("""
            <MCSettings Name="Old"><Heading HeadingText="H"><Section SectionName="S" IsChecked="True">
            <Check CheckName="C" CheckType="Custom" FailureCondition="NoElements"><Filter Category="Heirarchy" Condition="Equals" Value="True" /></Check>
            </Section></Heading></MCSettings>
            """);
        var set = _service.GetCheckSet(xml);

        Assert.False(set.FileFormatIsCurrent);
        var check = set.Headings[0].Sections[0].Checks.Single();
        // FailureCondition NoElements maps to FailNoElements, and the check reads as ticked
        // although only its section carries IsChecked.
        Assert.Equal((ResultConditions.FailNoElements, true), (check.ResultCondition, check.IsChecked));
        // The old Heirarchy filter category is read as TypeOrInstance.
        Assert.Equal(Categories.TypeOrInstance, check.Filters.Single().Category);
        // A check read without an id is given a non-empty Guid.
        Assert.NotEqual(Guid.Empty, check.Id);
    }

    [Theory]
    [InlineData("ResultCondition=\"Sometimes\"")]
    [InlineData("FailureCondition=\"Never\"")]
    public void An_unknown_result_condition_is_refused(string attribute)
    {
        var xml = new XmlDocument();
        xml.LoadXml($"<MCSettings><Heading HeadingText=\"H\"><Section><Check CheckName=\"C\" {attribute} /></Section></Heading></MCSettings>");
        Assert.ThrowsAny<Exception>(() => _service.GetCheckSet(xml));
    }
}
