/*
 * Tests SettingsService and SettingsMigrationService against real INI files in fresh temporary
 * folders. The first test saves a changed settings object, then reads it back through a second
 * service on the same path, so every value must come from the file and not from memory. The second
 * test checks that migration returns null when no old per-tool files exist. When they do exist, it
 * merges the old EquipmentData and ModelChecker files into one settings object.
 */
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using Xunit;

namespace DALTATRO.Tests.Common;

public class SettingsServiceTests
{
    /// <summary>
    /// The GUID in the folder name keeps each call's INI files apart from other tests and runs.
    /// </summary>
    private static string NewFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "daltatro-settings-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void SavedSettingsAreReadBackFromTheIniFile()
    {
        var iniPath = Path.Combine(NewFolder(), "DALTATRO.ini");
        // No file exists yet, so the settings come from defaults, as the asserts on ShowPublicDbs
        // and the IFC database show.
        var service = new SettingsService(new IniService(), new SettingsMigrationService(new IniService()), iniPath);
        var settings = service.GetSettings();
        Assert.True(settings.COBie.ShowPublicDbs);
        Assert.Contains(BuiltInDatabases.IFC, settings.StandardizedData.VisibleDatabases);

        settings.COBie.ShowPublicDbs = false;
        settings.SharedParameters.LocalDbFolders.Add(@"C:\Configs\A");
        settings.SharedParameters.LocalDbFolders.Add(@"C:\Configs\B");
        settings.ModelChecker.ShowConfigurator = false;
        settings.StandardizedData.VisibleDatabases.Remove(BuiltInDatabases.IFC);
        settings.StandardizedData.CurrentPickListPath = @"C:\Lists\pick.xlsx";
        service.SaveSettings(settings);

        // A new service on the same path, so nothing can be carried over from the first instance.
        var reread = new SettingsService(new IniService(), new SettingsMigrationService(new IniService()), iniPath).GetSettings();
        Assert.False(reread.COBie.ShowPublicDbs);
        // EquipmentData was never changed, so its default true must survive the save.
        Assert.True(reread.EquipmentData.ShowPublicDbs);
        // Folder lists keep their insertion order, A then B.
        Assert.Equal(new[] { @"C:\Configs\A", @"C:\Configs\B" }, reread.SharedParameters.LocalDbFolders);
        Assert.False(reread.ModelChecker.ShowConfigurator);
        Assert.DoesNotContain(BuiltInDatabases.IFC, reread.StandardizedData.VisibleDatabases);
        Assert.Contains(BuiltInDatabases.OmniClass, reread.StandardizedData.VisibleDatabases);
        Assert.Equal(@"C:\Lists\pick.xlsx", reread.StandardizedData.CurrentPickListPath);
    }

    [Fact]
    public void MigrationReadsTheOldPerToolFiles()
    {
        var folder = NewFolder();
        // With no old files present, the result is null rather than default settings.
        Assert.Null(new SettingsMigrationService(new IniService()).MigratePre2022_02(folder));

        // Old values use both the False/True and the 0/1 spelling, and the single LocalDbFolder
        // key becomes a one-item LocalDbFolders list.
        File.WriteAllText(Path.Combine(folder, "EquipmentData.ini"), "[Settings]\nShowPublicDbs=False\nLocalDbFolder=C:\\ED\n");
        File.WriteAllText(Path.Combine(folder, "ModelChecker.ini"),
            "[Settings]\nShowSampleTemplates=0\nTemplateFolder=C:\\MC\n[Configuration]\nShowConfigurator=1\n");

        var migrated = new SettingsMigrationService(new IniService()).MigratePre2022_02(folder);

        Assert.False(migrated.EquipmentData.ShowPublicDbs);
        Assert.Equal(new[] { @"C:\ED" }, migrated.EquipmentData.LocalDbFolders);
        // COBie had no old file and keeps its default. For ModelChecker, ShowSampleTemplates=0 is
        // expected to land in ShowPublicDbs and TemplateFolder in LocalDbFolders.
        Assert.True(migrated.COBie.ShowPublicDbs);
        Assert.False(migrated.ModelChecker.ShowPublicDbs);
        Assert.Equal(new[] { @"C:\MC" }, migrated.ModelChecker.LocalDbFolders);
        Assert.True(migrated.ModelChecker.ShowConfigurator);
    }
}
