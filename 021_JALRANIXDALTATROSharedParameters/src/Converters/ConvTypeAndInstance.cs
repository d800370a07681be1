/*
 * Maps the two binding flags of a BicData item to a localized label saying whether it can bind to
 * types, instances, both or neither. Null passes through, any other value type raises an error,
 * and converting back is not supported.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.SharedParameters.Core.Converters;

public class ConvTypeAndInstance : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null) return null;

        if (!(value is BicData data)) throw new InvalidDataException("Value was not of type BicData and could not be converted.");

        // When both flags are set, the type and instance labels are joined by a bar, with type
        // first.
        return (data.InstanceBindCapable, data.TypeBindCapable) switch
        {
            (true, true) => $"{CommonResources.Label_Type} | {CommonResources.Label_Instance}",
            (true, false) => CommonResources.Label_Instance,
            (false, true) => CommonResources.Label_Type,
            (false, false) => CommonResources.DefaultText_None
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
