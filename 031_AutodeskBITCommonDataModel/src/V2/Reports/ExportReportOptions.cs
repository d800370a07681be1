/*
 * Configures a report export: the formats to produce, where to put the result, how to name the
 * files, the email settings and a force flag. The set of formats drives HasExportFormat, and
 * LocationType drives HasExportDestination.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

using Autodesk.BIT.Common.DataModel.V1.Model.Files;

namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class ExportReportOptions
    {
        public ExportReportOptions()
        {
        }

        public ExportReportOptions(
            HashSet<string> exportFormats,
            ExportReportLocationType locationType,
            FileDestinationNamingType destinationNamingType,
            string locationProjectId,
            string locationDirectoryId,
            EmailPreferences emailPreferences,
            bool force = false)
        {
            // The set passed in replaces the default empty set, so a null argument leaves
            // ExportFormats null and HasExportFormat would then throw.
            ExportFormats = exportFormats;
            LocationType = locationType;
            DestinationNamingType = destinationNamingType;
            LocationProjectId = locationProjectId;
            LocationDirectoryId = locationDirectoryId;
            EmailPreferences = emailPreferences;
            Force = force;
        }

        public HashSet<string> ExportFormats { get; set; } = new HashSet<string>();

        public ExportReportLocationType LocationType { get; set; }

        public FileDestinationNamingType DestinationNamingType { get; set; }

        public string LocationProjectId { get; set; }

        public string LocationDirectoryId { get; set; }

        public EmailPreferences EmailPreferences { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null unless it is assigned afterwards.
        /// </summary>
        public string CustomFileSuffix { get; set; }

        /// <summary>
        /// False only when LocationType is None.
        /// </summary>
        public bool HasExportDestination => LocationType != ExportReportLocationType.None;

        public bool Force { get; set; }

        /// <summary>
        /// Matches under the set's comparer; a default HashSet&lt;string&gt; compares
        /// case-sensitively, so "PDF" does not match "pdf".
        /// </summary>
        public bool HasExportFormat(string exportFormat) => ExportFormats.Contains(exportFormat);
    }
}
