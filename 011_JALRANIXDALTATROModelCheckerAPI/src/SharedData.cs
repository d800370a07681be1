using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Logger;
using JALRANIX.DALTATRO.ModelChecker.API.Services;

namespace JALRANIX.DALTATRO.ModelChecker.API
{
    /// <summary>
    /// Values the Model Checker start fills in once and the windows and checks read.
    /// </summary>
    public static class SharedData
    {
        public static IAvtAuthService AvtAuthService { get; set; }
        public static IAvtReportService AvtReportService { get; set; }
        public static ILogger Log { get; set; }
        public static string PublicConfigCode { get; set; }
        public static string HtmlExportLocation { get; set; }
        public static bool UseMetric { get; set; }
        /// <summary>
        /// Starts as an empty list, so checks can enumerate it before the start sets a value; the
        /// services, Log and the strings stay null until then.
        /// </summary>
        public static IEnumerable<Enums.CheckTypes> LongRunningChecks { get; set; } = new List<Enums.CheckTypes>();
        public static IEnumerable<BicData> CategoryDataObjects { get; set; } = new List<BicData>();
    }
}
