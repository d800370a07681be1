using System;
using System.Diagnostics;
using System.Globalization;

namespace JALRANIX.DALTATRO.Common.Core
{
    public static class Utility
    {
        /// <summary>
        /// Opens a web address or a file with its default program; failures are ignored.
        /// </summary>
        public static bool TryStartExternalLink(string urlOrPath)
        {
            try
            {
                Process.Start(new ProcessStartInfo(urlOrPath) { UseShellExecute = true });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the user interface language (e.g. "lang=en-US") to a web address.
        /// </summary>
        public static string AddLanguageArgument(string url)
        {
            return url + (url.Contains("?") ? "&" : "?") + "lang=" + CultureInfo.CurrentUICulture.Name;
        }
    }
}
