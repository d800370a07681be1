/*
 * Holds one page of hooks together with links whose next entry points to more results.
 */
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Forge
{
    public class GetHooksData
    {
        public Links links { get; set; }
        public List<Hook> data { get; set; } = new List<Hook>();
    }
}
