/*
 * Holds the payload of a webhook call, with nested types for ancestors and user info.
 */
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Forge
{
    public class WebhookPayload
    {
        public string ext { get; set; }
        /// <summary>
        /// modifiedTime and createdTime are kept as raw strings, so any parsing into dates is left
        /// to callers.
        /// </summary>
        public string modifiedTime { get; set; }
        public string creator { get; set; }
        public string lineageUrn { get; set; }
        public long sizeInBytes { get; set; }
        public bool hidden { get; set; }
        public bool indexable { get; set; }
        public string project { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        /// <summary>
        /// The snake_case name user_info matches the field name a name-based serializer would read.
        /// </summary>
        public UserInfo user_info { get; set; }
        public string name { get; set; }
        public string createdTime { get; set; }
        public string modifiedBy { get; set; }
        public string state { get; set; }
        public string parentFolderUrn { get; set; }
        /// <summary>
        /// ancestors has no initializer, so it stays null when no list is set.
        /// </summary>
        public List<Ancestor> ancestors { get; set; }
        public string tenant { get; set; }

        public class Ancestor
        {
            public string urn { get; set; }
            public string name { get; set; }
        }

        public class UserInfo
        {
            public string id { get; set; }
        }
    }
}
