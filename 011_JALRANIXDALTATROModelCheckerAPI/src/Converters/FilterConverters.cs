using System;
using System.Globalization;
using System.Windows.Data;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Extensions;

namespace JALRANIX.DALTATRO.ModelChecker.API.Converters
{
    /// <summary>
    /// Shows a stored filter term in the user's words and stores typed words as the stored term.
    /// </summary>
    public class ConvStorageString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (value as string).GetDisplayValue();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => (value as string).GetCoreValue();
    }

    /// <summary>
    /// As ConvStorageString, and a typed length of a Length filter is stored in decimal feet.
    /// </summary>
    public class ConvFilterValue : IValueConverter
    {
        public Filter MyFilter { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (value as string).GetDisplayValue();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (MyFilter?.Validation != Enums.ValidationTypes.Length || string.IsNullOrWhiteSpace(text)) return text.GetCoreValue();
            var feet = 0d;
            var ok = SharedData.UseMetric
                ? UnitConverter.GetDecimalFeetFromMetric(text, ref feet) || UnitConverter.GetDecimalFeetFromImperial(text, ref feet)
                : UnitConverter.GetDecimalFeetFromImperial(text, ref feet) || UnitConverter.GetDecimalFeetFromMetric(text, ref feet);
            return ok ? feet.ToString(CultureInfo.InvariantCulture) : text;
        }
    }
}
