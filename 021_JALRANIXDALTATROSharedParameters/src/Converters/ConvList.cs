/*
 * Formats a sequence of integers as one delimited string, largest first, for display; null passes
 * through and converting back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Data;

namespace JALRANIX.DALTATRO.SharedParameters.Core.Converters;

public class ConvList : IValueConverter
{
    public string Delimiter { get; set; } = " | ";

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null) return null;

        if (!(value is IEnumerable<int> intValue))
        {
            throw new InvalidDataException("Value is not of type IEnumerable and could not be converted.");
        }

        var valueList = intValue.ToList();

        // More than three values give an empty string, so 5, 2, 9 becomes "9 | 5 | 2" with the
        // default delimiter, but any four values show nothing.
        if (valueList.Count() > 3)
            return string.Empty;

        return string.Join(Delimiter, valueList.OrderByDescending(x => x));
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
