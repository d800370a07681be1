/*
 * Names every kind of check a report can carry, each with a fixed integer.
 */
namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// Kind of check; stored by name, so the names must match the checks' own check types.
    /// </summary>
    public enum ReportCheckType
    {
        /// <summary>
        /// The explicit values keep each member's integer fixed even if members are reordered;
        /// Custom is 0, so default(ReportCheckType) is Custom.
        /// </summary>
        Custom = 0,
        FileSize = 1,
        UnusedElements = 2,
        AreaSpaceSchemes = 3,
        VolumeComputations = 4,
        LineStyles = 5,
        ObjectStyles = 6,
        ProjectInformation = 7,
        WarningCount = 8,
        DesignOptions = 9,
        RasterImages = 10,
        ViewsNotOnSheets = 11,
        ViewsWithHiddenElements = 12,
        Worksets = 13,
        WorksetPlacement = 14,
        FileName = 15,
        LinkedCad = 16,
        PinnedLinks = 17,
        LinkMethod = 18,
        BrowserOrganization = 19,
        PhaseElements = 20,
        Keynotes = 21,
        Legends = 22,
        RevitVersion = 23,
        SharedParametersFile = 24,
        ProjectCoordinates = 25,
        ImportedSkp = 26,
        TenLargestFamilies = 27,
    }
}
