using System;
using System.Globalization;

namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    public static class ReportExtensions
    {
        /// <summary>
        /// Passed checks over passed and failed ones; skipped, error and count checks are left out,
        /// and no pass or fail gives 0.
        /// </summary>
        public static double GetPassPercent(this IReportStructureItem item)
        {
            int passFail = item.PassChecks + item.FailChecks;
            return passFail == 0 ? 0 : (double)item.PassChecks / passFail;
        }

        public static string ToReportDateString(this DateTime date)
        {
            return date.ToString("g", CultureInfo.CurrentCulture);
        }
    }
}
