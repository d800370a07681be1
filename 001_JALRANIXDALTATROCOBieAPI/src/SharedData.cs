using System.IO;
using System.Text.RegularExpressions;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Logger;

namespace JALRANIX.DALTATRO.COBie.API
{
    /// <summary>
    /// Helpers shared by the COBie parts: the log, display text and the embedded resources.
    /// </summary>
    public static class SharedData
    {
        public static ILogger Log => ServiceContainer.CommonLogger;

        /// <summary>
        /// Puts a space before each capital that follows a lower-case letter or digit, e.g.
        /// "AsUniqueLines" gives "As Unique Lines".
        /// </summary>
        public static string ExpandByCapitals(string text)
        {
            return string.IsNullOrEmpty(text) ? text : Regex.Replace(text, "(?<=[a-z0-9])(?=[A-Z])", " ");
        }

        /// <summary>
        /// Reads an embedded text file of this assembly by its manifest name.
        /// </summary>
        public static string GetXmlFromEmbeddedFile(string manifestName)
        {
            using Stream stream = typeof(SharedData).Assembly.GetManifestResourceStream(manifestName) ?? throw new FileNotFoundException(manifestName);
            using StreamReader reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }
    }
}
