/*
 * Models an RFC 7807 problem response whose member names match the JSON keys. The strings default
 * to empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    /// <summary>
    /// From: https://tools.ietf.org/html/rfc7807#section-3.1
    /// </summary>
    public class ProblemDetails
    {
        [JsonPropertyName("type")]
        public  string Type { get; set; } = string.Empty;

        [JsonPropertyName("title")]
        public  string Title { get; set; } = string.Empty;

        /// <summary>
        /// Nullable, so a problem with no status code leaves it unset.
        /// </summary>
        [JsonPropertyName("status")]
        public  int? Status { get; set; }

        [JsonPropertyName("detail")]
        public  string Detail { get; set; } = string.Empty;

        [JsonPropertyName("instance")]
        public  string Instance { get; set; } = string.Empty;

        /// <summary>
        /// During System.Text.Json deserialization, JSON members that match no property are
        /// collected here, and they are written back as top-level members. Keys compare ordinally.
        /// </summary>
        [JsonExtensionData]
        public  IDictionary<string, object> Extensions { get; } = new Dictionary<string, object>(StringComparer.Ordinal);
    }
}
