using JALRANIX.DALTATRO.COBie.API;
using System;
using System.Globalization;
using System.Windows.Data;

namespace JALRANIX.DALTATRO.COBie.Core.Converters
{
	/// <summary>
	/// Converts values from <see cref="JALRANIX.DALTATRO.COBie.API.Enums.DataTypes" /> to values compatible with <see cref="System.Windows" />
	/// </summary>
	public class ConvDataType : IValueConverter
	{
		#region Connvert
		/// <summary>
		/// Converts a <see cref="JALRANIX.DALTATRO.COBie.API.Enums.DataTypes" /> to something consumable by <see cref="System.Windows" /> front ends.
		/// </summary>
		/// <param name="value">The <see cref="JALRANIX.DALTATRO.COBie.API.Enums.DataTypes" /> being converted.</param>
		/// <param name="targetType">The System.Windows type that the value is being converted to.</param>
		/// <param name="parameter">An optional converter that has been applied to the binding.</param>
		/// <param name="culture">Culture specific information about the value.</param>
		/// <returns>
		/// A <see cref="string" /> value that contains the <see cref="JALRANIX.DALTATRO.COBie.API.Enums.DataTypes" /> display string.
		/// </returns>
		/// <exception cref="System.ArgumentException">thrown if the input value is not a <see cref="JALRANIX.DALTATRO.COBie.API.Enums.DataTypes" /> value.</exception>
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			// Only DataTypes values are accepted. Null, which a binding can pass before its source
			// is ready, throws instead of showing blank text. The text comes from
			// Enums.GetDisplayValue, not from the enum member name.
			if ( value is Enums.DataTypes dt )
				return Enums.GetDisplayValue( dt );
			else
				throw new ArgumentException( "Value was not of type DataTypes" );
		}
		#endregion

		#region Convert Back
		///<summary>
		/// Unused
		///</summary>
		/// <exception cref="System.NotSupportedException"></exception>
		///<inheritdoc />
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// One-way only. A TwoWay binding through this converter throws as soon as the target
			// pushes a value back.
			throw new NotSupportedException();
		}
		#endregion
	}
}
