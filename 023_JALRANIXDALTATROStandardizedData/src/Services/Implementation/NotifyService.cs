/*
 * Routes user notifications to the UI. Both message overloads forward the title, primary and
 * secondary text to the common message box helper, and the second also chooses its image.
 * ShowErrors opens an error window built from the message and the exception list.
 */
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.StandardizedData.Core.UI;

namespace JALRANIX.DALTATRO.StandardizedData.Core.Services.Implementation
{
    public class NotifyService : INotifyService
    {
        public void ShowMessageWithDescription(string title, string primaryMessage, string secondaryMessage)
        {
            Common.Core.AutodeskMessagebox.Show(title, primaryMessage, secondaryMessage);
        }

        public void ShowMessageWithDescription(string title, string primaryMessage, string secondaryMessage, Common.Core.AutodeskMessagebox.AutodeskMessageboxImages image)
        {
            Common.Core.AutodeskMessagebox.Show(title, primaryMessage, secondaryMessage, image);
        }

        public void ShowErrors(string? message, List<Exception> errors)
        {
            // ShowDialog blocks the caller until the error window is closed.
            new Wnd_Errors(new ViewModel.ErrorVM(message, errors)).ShowDialog();
        }
    }
}
