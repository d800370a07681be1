/*
 * Tests ConfigurationServiceLocal, which gathers the .xml files of its folders and turns each one
 * into an entry through a ConfigInfoService and a repository. TitleRepository plays the
 * repository: it takes the whole file text as the title, so each test picks titles and failures by
 * what it writes.
 */
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using Xunit;

namespace DALTATRO.Tests.Common;

public class ConfigurationServiceTests
{
    /// <summary>Reads the title from the first line of the file; "broken" files fail.</summary>
    private class TitleRepository : IConfigurationRepository<ConfigurationBase>
    {
        public ConfigurationBase GetConfig(string filePath)
        {
            var text = File.ReadAllText(filePath);
            // Only the exact text "broken" throws, which lets one file fail while the others load.
            if (text == "broken") { throw new InvalidDataException("not a configuration"); }
            return new ConfigurationBase { Title = text, Author = "Ann" };
        }

        public void SaveConfig(ConfigurationBase config, string filePath) => throw new NotSupportedException();
    }

    private static string NewFolder()
    {
        // A folder named by a new GUID keeps each test from seeing files written by another.
        var folder = Path.Combine(Path.GetTempPath(), "daltatro-configs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public async Task LocalServiceListsTheXmlFilesOfItsFolders()
    {
        var folder = NewFolder();
        File.WriteAllText(Path.Combine(folder, "Rooms.xml"), "");
        File.WriteAllText(Path.Combine(folder, "Doors.xml"), "Door setup");
        File.WriteAllText(Path.Combine(folder, "notes.txt"), "ignored");
        // The second folder does not exist, and listing must not fail because of it.
        var service = new ConfigurationServiceLocal(new List<string> { folder, Path.Combine(folder, "missing") },
            new ConfigInfoService<ConfigurationBase>(new TitleRepository(), "SPTR"));

        var result = await service.GetConfigs("SPTR");

        Assert.False(result.HasError);
        // Rooms.xml is empty and comes back titled Rooms, after its file name. Doors.xml's text
        // becomes its title, and notes.txt is not listed.
        Assert.Equal(new[] { "Door setup", "Rooms" }, result.ResultContent.Select(x => x.Title).OrderBy(x => x));
        Assert.All(result.ResultContent, x => Assert.Equal("SPTR", x.ApplicationCode));
        // Each entry's description holds its file path.
        Assert.Contains(Path.Combine(folder, "Rooms.xml"), result.ResultContent.Single(x => x.Title == "Rooms").Description);
    }

    [Fact]
    public async Task LocalServiceReportsAFileThatFailsAndKeepsTheOthers()
    {
        var folder = NewFolder();
        File.WriteAllText(Path.Combine(folder, "Good.xml"), "Good");
        File.WriteAllText(Path.Combine(folder, "Bad.xml"), "broken");
        var service = new ConfigurationServiceLocal(new List<string> { folder }, new ConfigInfoService<ConfigurationBase>(new TitleRepository(), "ED"));

        var result = await service.GetConfigs("ED");

        // The failing file is named in the error, yet the good file still comes back.
        Assert.True(result.HasError);
        Assert.Contains("Bad.xml", result.ErrorMessage);
        Assert.Equal("Good", Assert.Single(result.ResultContent).Title);
    }
}
