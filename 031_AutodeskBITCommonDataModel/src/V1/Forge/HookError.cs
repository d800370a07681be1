/*
 * Describes one failed hook: its status number, code, the source it came from, and a list of
 * detail messages.
 */
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Forge
{
    public class HookError
    {
        public string id { get; set; }
        public int status { get; set; }
        public string code { get; set; }
        public HookErrorSource source { get; set; }
        public List<string> detail { get; set; } = new List<string>();
    }
}
