using System;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.Common.Core
{
    /// <summary>
    /// Base of dialog view-models: the view closes itself with the result sent.
    /// </summary>
    public class DialogCloser : NotifyBase
    {
        public event Action<bool?> CloseDialog;

        protected void SendDialogClose(bool? result = null)
        {
            CloseDialog?.Invoke(result);
        }
    }
}
