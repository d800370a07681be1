/*
 * Declares the calls that show the user a titled message with a main and a secondary text,
 * optionally with an image, or a message with a list of exceptions.
 */
using System;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    /// <summary>
    /// Shows messages and error lists to the user.
    /// </summary>
    public interface INotifyService
    {
        void ShowMessageWithDescription(string title, string primaryMessage, string secondaryMessage);

        void ShowMessageWithDescription(string title, string primaryMessage, string secondaryMessage, Common.Core.AutodeskMessagebox.AutodeskMessageboxImages image);

        void ShowErrors(string? message, List<Exception> errors);
    }
}
