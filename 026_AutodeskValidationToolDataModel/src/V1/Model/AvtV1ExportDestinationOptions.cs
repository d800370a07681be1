/*
 * Settings for where report exports go: the location kind, the target project and directory ids,
 * the naming rule for written files, and the e-mail preferences. The empty constructor leaves the
 * enums at their zero values and the references null. The full constructor sets all five
 * properties at once.
 */
namespace Autodesk.ValidationTool.DataModel.V1.Model
{
    using Autodesk.BIT.Common.DataModel.V1.Model.Files;
    using Autodesk.BIT.Common.DataModel.V2.Reports;

    /// <summary>
    /// Where the exports of an AVT report go, how they are named, and who is told.
    /// </summary>
    public class AvtV1ExportDestinationOptions
    {
        public AvtV1ExportDestinationOptions()
        {
        }

        public AvtV1ExportDestinationOptions(
            ExportReportLocationType locationType,
            FileDestinationNamingType destinationNamingType,
            string locationProjectId,
            string locationDirectoryId,
            EmailPreferences emailPreferences)
        {
            LocationType = locationType;
            DestinationNamingType = destinationNamingType;
            LocationProjectId = locationProjectId;
            LocationDirectoryId = locationDirectoryId;
            EmailPreferences = emailPreferences;
        }

        public ExportReportLocationType LocationType { get; set; }

        public FileDestinationNamingType DestinationNamingType { get; set; }

        /// <summary>
        /// The ids are stored as given, and no check ties them to LocationType.
        /// </summary>
        public string LocationProjectId { get; set; }

        public string LocationDirectoryId { get; set; }

        public EmailPreferences EmailPreferences { get; set; }
    }
}
