/*
 * Records one format's export outcome, either a failure message or the file's name, URI, storage
 * key and project and item ids.
 */
using System;

namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    public class ExportResultFormatDto
    {
        public ExportResultFormatDto(string format, string failureMessage, string fileName, string exportUri, string exportS3Key, string bim360ProjectId, string bim360ItemId)
        {
            // Only the format is required, and the other values may be null.
            if (string.IsNullOrEmpty(format))
            {
                throw new ArgumentException($"'{nameof(format)}' cannot be null or empty.", nameof(format));
            }

            Format = format;
            FailureMessage = failureMessage;
            FileName = fileName;
            ExportUri = exportUri;
            ExportS3Key = exportS3Key;
            Bim360ProjectId = bim360ProjectId;
            Bim360ItemId = bim360ItemId;
        }

        public string Format { get; }

        public string FailureMessage { get; }

        public string FileName { get; }

        public string ExportUri { get; }

        public string Bim360ProjectId { get; }

        public string Bim360ItemId { get; }

        /// <summary>
        /// Unlike the other members this has a public setter, so it can be assigned after
        /// construction.
        /// </summary>
        public string ExportS3Key { get; set; }
    }
}
