/*
 * Formats a ValueEntry as display text: the key alone, or the key and description joined by " - "
 * when the description has non-whitespace text.
 */
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JALRANIX.DALTATRO.StandardizedData.Core.Converters
{
    public class ConvValueDisplay : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            // Fake out the Key/Desc text for the designer purposes
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                return "Key - Description";
            }

            // Null passes through as null, while any other value that is not a ValueEntry throws.
            if (value is null)
                return null;

            if (value is not ValueEntry realVal)
            {
                throw new ArgumentException("Expected value of type ValueEntry");
            }

            // Example: key "B10" with description "Walls" gives "B10 - Walls", and a blank or
            // whitespace description gives just "B10".
            if (!string.IsNullOrWhiteSpace(realVal.Description))
            {
                return realVal.Key + " - " + realVal.Description;
            }

            return realVal.Key;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
