using System.Collections.Generic;

namespace JALRANIX.DALTATRO.StandardizedData.API
{
    public static class Constants
    {
        /// <summary>
        /// Sheets of a classification workbook that hold no classification system.
        /// </summary>
        public static IEnumerable<string> IgnoredSheets { get; } = new[] { "Instructions", "Parameters" };
    }
}
