/*
 * Holds the result of creating hooks: the hooks that were created and the errors for those that
 * failed, both starting as empty lists.
 */
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Forge
{
    public class CreateHooksData
    {
        public List<Hook> hooks { get; set; } = new List<Hook>();
        public List<HookError> errors { get; set; } = new List<HookError>();
    }
}
