/*
 * Turns a list of category disciplines into the short text shown for a filter: a none placeholder
 * when the list is empty, the single entry itself when there is one, and a bracketed multiple
 * label otherwise. Null passes through, and converting back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.SharedParameters.Core.Converters;

public class ConvFilterSummary : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null) return null;

        if (!(value is List<CategoryDisciplines> list)) throw new ArgumentException("Parameter was not of type List");

        return list.Count switch
        {
            0 => CommonResources.DefaultText_None,
            1 => list.First(),
            _ => $"<{CommonResources.Label_Multiple}>"
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
