/*
 * Turns a BuiltInDatabases enum value into its localized display title for WPF bindings, with one
 * resource string per enum member. A value that is not this enum fails with ArgumentException. An
 * enum value outside the listed members fails with ArgumentOutOfRangeException. Bindings must
 * therefore supply the enum itself.
 */
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using System;
using System.Globalization;
using System.Windows.Data;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.StandardizedData.Core.Converters
{
    public class ConvBuiltInDatabase : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BuiltInDatabases db;
            if (value is BuiltInDatabases)
            {
                db = (BuiltInDatabases)value;
            }
            else
            {
                throw new ArgumentException("value was not a recognized enum type.");
            }

            // Each listed member maps to its own title resource. Custom gets a title too, so pick
            // lists display alongside the built-in databases.
            switch (db)
            {
                case BuiltInDatabases.Custom:
                    return CMResources.BuiltInDbTitle_Custom;
                case BuiltInDatabases.Uniclass2015:
                    return CMResources.BuiltInDbTitle_Uniclass2015;
                case BuiltInDatabases.OmniClass:
                    return CMResources.BuiltInDbTitle_OmniClass;
                case BuiltInDatabases.UniFormatMasterFormat:
                    return CMResources.BuiltInDbTitle_UniFormatMasterFormat;
                case BuiltInDatabases.IFC:
                    return CMResources.BuiltInDbTitle_IFC;
                case BuiltInDatabases.UniformatII:
                    return CMResources.BuiltInDbTitle_UniformatII;
                case BuiltInDatabases.FICM:
                    return CMResources.BuiltInDbTitle_FICM;
                default:
                    // Reached when an integer is cast to the enum and matches none of the members
                    // listed above.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
