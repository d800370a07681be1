using System;
using System.Globalization;
using System.IO;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.API.Converters
{
    // The report texts below are read by the exporters (and the report view) through Convert with
    // the IValueConverter signature. They are plain classes so the exports run without WPF.

    /// <summary>
    /// A set's last update date, or the unknown-date text for an unset date.
    /// </summary>
    public class ConvLastUpdate
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime date && date != DateTime.MinValue
                ? date.ToString(culture ?? CultureInfo.CurrentCulture)
                : MCResources.Label_UnknownLastUpdateDate;
        }
    }

    /// <summary>
    /// A file report's pass rate as a whole percentage, e.g. "67%".
    /// </summary>
    public class ConvPassPercent
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is FileReport report ? Math.Round(report.PassPercent, 0).ToString(culture ?? CultureInfo.CurrentCulture) + "%" : string.Empty;
        }
    }

    /// <summary>
    /// A file report's counts by result, e.g. "Pass: 3, Fail: 1, ...".
    /// </summary>
    public class ConvCheckBreakdown
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not FileReport report) return string.Empty;
            return $"{MCResources.Label_Pass}: {report.PassCount}, {MCResources.Label_Fail}: {report.FailCount}, " +
                   $"{MCResources.Label_Count}: {report.ReportCount}, {Common.API.Localization.CommonResources.Label_Error}: {report.ErrorCount}, " +
                   $"{MCResources.Label_NotRun}: {report.NotRunCount}";
        }
    }

    /// <summary>
    /// The file name of a path.
    /// </summary>
    public class ConvFileNameDisplay
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string path ? Path.GetFileName(path) : string.Empty;
        }
    }

    /// <summary>
    /// A heading's or section's counts as inline markup, one coloured Span per result kind that
    /// occurs.
    /// </summary>
    public class ConvFormattedSummary
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not StructureItem item) return string.Empty;
            var parts = new[]
            {
                (item.PassChecks, MCResources.Label_Pass, "#FF008000"),
                (item.FailChecks, MCResources.Label_Fail, "#FFCC0000"),
                (item.CountChecks, MCResources.Label_Count, "#FF0060A0"),
                (item.ErrorChecks, Common.API.Localization.CommonResources.Label_Error, "#FFCC6600"),
                (item.SkippedChecks, MCResources.Label_NotRun, "#FF808080")
            };
            var text = string.Empty;
            foreach (var (count, label, color) in parts)
            {
                if (count == 0) continue;
                text += $"<Span Foreground=\"{color}\">{count} {System.Security.SecurityElement.Escape(label)}</Span> ";
            }
            return text.Trim();
        }
    }
}
