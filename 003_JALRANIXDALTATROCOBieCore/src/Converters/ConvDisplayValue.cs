using JALRANIX.DALTATRO.COBie.API;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace JALRANIX.DALTATRO.COBie.Core.Converters
{
	/// <summary>
	/// Binds an option enum to a list of its display strings: the chosen string is read back as the
	/// enum value whose display string it is, whatever its index in the list.
	/// </summary>
	public class ConvDisplayValue : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (value as Enum)?.GetDisplayValue();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// No choice (the list is being refilled) leaves the setting as it is.
			return Enum.GetValues(targetType).Cast<Enum>().FirstOrDefault(x => x.GetDisplayValue() == value as string) ?? Binding.DoNothing;
		}
	}
}
