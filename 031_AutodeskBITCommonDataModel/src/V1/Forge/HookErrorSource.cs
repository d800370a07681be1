/*
 * Describes what a failing hook asked for; hookAttribute starts as an empty dictionary rather than
 * null.
 */
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Forge
{
    public class HookErrorSource
    {
        public string sysType { get; set; }
        public string eventType { get; set; }
        public string callbackUrl { get; set; }
        public Scope scope { get; set; }
        public Dictionary<string, object> hookAttribute { get; set; } = new Dictionary<string, object>();
    }
}
