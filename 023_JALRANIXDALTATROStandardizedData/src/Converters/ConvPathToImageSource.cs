/*
 * Wraps a bound Uri in a BitmapImage for display, and in reverse hands back a BitmapImage's
 * BaseUri.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace JALRANIX.DALTATRO.StandardizedData.Core.Converters
{
    public class ConvPathToImageSource : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // The as-cast gives null for both null and non-Uri values, so either case shows no
            // image instead of throwing.
            Uri uri = value as Uri;
            if (uri is null)
                return null;

            return new BitmapImage(uri);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BitmapImage bmp = value as BitmapImage;

            if (!(value is BitmapImage))
                throw new ArgumentException("Value was not image source", nameof(value));

            return bmp.BaseUri;
        }
    }
}
