/*
 * A mutable hook record whose lower-case property names, including the escaped event keyword and
 * __self__, give the field names a name-based serializer reads and writes. A caller either fills
 * every field through the full constructor or uses the empty one and sets properties one by one.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Forge
{
    public class Hook
    {
        /// <summary>
        /// Copies each argument into the property of the same name, except self, which goes to
        /// __self__; autoReactivateHook has no parameter here and stays false until it is set.
        /// </summary>
        public Hook(string hookId,
                    string tenant,
                    string callbackUrl,
                    string createdBy,
                    string @event,
                    DateTime createdDate,
                    string system,
                    string creatorType,
                    string status,
                    Scope scope,
                    string urn,
                    string? filter,
                    string projectId,
                    string hubId,
                    Dictionary<string, object>? hookAttribute,
                    string self)
        {
            this.hookId = hookId;
            this.tenant = tenant;
            this.callbackUrl = callbackUrl;
            this.createdBy = createdBy;
            this.@event = @event;
            this.createdDate = createdDate;
            this.system = system;
            this.creatorType = creatorType;
            this.status = status;
            this.scope = scope;
            this.urn = urn;
            this.filter = filter;
            this.projectId = projectId;
            this.hubId = hubId;
            this.hookAttribute = hookAttribute;
            this.__self__ = self;
        }

        /// <summary>
        /// Leaves every property at its default: null strings, a DateTime of MinValue and false for
        /// autoReactivateHook.
        /// </summary>
        public Hook()
        {
        }

        public string hookId { get; set; }
        public string tenant { get; set; }
        public string callbackUrl { get; set; }
        public string createdBy { get; set; }
        public string @event { get; set; }
        public DateTime createdDate { get; set; }
        public string system { get; set; }
        public string creatorType { get; set; }
        public string status { get; set; }
        public Scope scope { get; set; }
        public string urn { get; set; }
        public string filter { get; set; }
        public string projectId { get; set; }
        public string hubId { get; set; }
        public bool autoReactivateHook { get; set; }
        public Dictionary<string, object>? hookAttribute { get; set; }
        public string __self__ { get; set; }
    }
}
