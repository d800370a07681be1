/*
 * Turns a message and exceptions into display text: a null message becomes empty, a null list
 * gives no errors, and each exception gives one line with its inner exception's message added
 * after a space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.StandardizedData.Core.ViewModel
{
    /// <summary>
    /// A message with the list of errors below it.
    /// </summary>
    public class ErrorVM : NotifyBase
    {
        public string Message { get; }

        public List<string> Errors { get; }

        public ErrorVM(string? message, List<Exception> errors)
        {
            Message = message ?? string.Empty;
            Errors = (errors ?? new List<Exception>()).Select(x => x.InnerException == null ? x.Message : x.Message + " " + x.InnerException.Message).ToList();
        }
    }
}
