/*
 * Turns a report summary's start and end times into a short elapsed-time label for a WPF binding.
 * The designer gets a fixed sample instead, and converting back is not supported.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Core.Converters;

public class ConvDuration : System.Windows.Data.IValueConverter
{
    public object Convert(object value, System.Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
        if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
        {
            return "13m 38s";
        }

        // Any other bound value, including null, throws rather than producing a label.
        if (value is not Autodesk.ValidationTool.DataModel.V1.Dto.Reports.AvtV1ReportSummaryDto dto)
        {
            throw new System.InvalidOperationException("Item was not ReportSummaryDto");
        }

        // Hours and minutes appear only when non-zero, but seconds always appear, so a zero span
        // gives "0s"; for example, 1h 2m 3.6s gives "1h 2m 4s".
        System.TimeSpan duration = dto.EndTime - dto.StartTime;
        string? strHours = duration.Hours > 0 ? $"{duration.Hours}h " : string.Empty;
        string? strMins = duration.Minutes > 0 ? $"{duration.Minutes}m " : string.Empty;
        double dblSeconds = System.Math.Round((duration.Seconds + (duration.Milliseconds / 1000d)), 0);
        string? strSecs = $"{dblSeconds}s";
        return strHours + strMins + strSecs;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new System.NotImplementedException();
    }
}
