/*
 * Extends an export status with a map from format to result. Ready builds a finished result with
 * no status id, and Started builds an unfinished one with an empty map.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    public class ExportResultDto : ExportStatusDto
    {
        public ExportResultDto(Dictionary<string, ExportResultFormatDto> exports, string reportId, string statusId, bool isReady) :
            base(reportId, statusId, isReady)
        {
            // The base constructor runs first and already rejects this value, so the check here is
            // reached only after it passes.
            if (string.IsNullOrEmpty(reportId))
            {
                throw new ArgumentException($"'{nameof(reportId)}' cannot be null or empty.", nameof(reportId));
            }

            Exports = exports ?? throw new ArgumentNullException(nameof(exports));
        }

        public Dictionary<string, ExportResultFormatDto> Exports { get; }

        /// <summary>
        /// A finished export has no status id.
        /// </summary>
        public static ExportResultDto Ready(Dictionary<string, ExportResultFormatDto> exports, string reportId) =>
            new ExportResultDto(exports, reportId, null, true);

        /// <summary>
        /// A new empty map stands in for results that do not exist yet.
        /// </summary>
        public static ExportResultDto Started(string reportId, string statusId) =>
            new ExportResultDto(new Dictionary<string, ExportResultFormatDto>(), reportId, statusId, false);
    }
}
