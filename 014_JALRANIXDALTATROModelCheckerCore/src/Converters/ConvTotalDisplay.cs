/*
 * Passes a bound sequence of ElementData to Utility.GetTotalDisplay and returns its result for
 * display. A null value returns null so an unset binding shows nothing, and ConvertBack is
 * unsupported.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Core.Converters;

public class ConvTotalDisplay : System.Windows.Data.IValueConverter
{
    public object? Convert(object? value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value is null)
        {
            return null;
        }

        // Any non-null value that is not such a sequence throws.
        if (value is not IEnumerable<JALRANIX.DALTATRO.ModelChecker.API.DataModel.ElementData> data)
        {
            throw new System.InvalidOperationException("Value was not enumerable of ElementData");
        }

        return API.Utility.GetTotalDisplay(data);
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new System.NotImplementedException();
    }
}
