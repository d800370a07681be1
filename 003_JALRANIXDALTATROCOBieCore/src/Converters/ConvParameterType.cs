using JALRANIX.DALTATRO.COBie.API;
using System;
using System.Globalization;
using System.Windows.Data;

using CommonResources = JALRANIX.DALTATRO.Common.API.Localization.CommonResources;

namespace JALRANIX.DALTATRO.COBie.Core.Converters
{
	/// <summary>
	/// Converts values from <see cref="JALRANIX.DALTATRO.COBie.API.Enums.ParameterTypes" /> to values compatible with <see cref="System.Windows" />
	/// </summary>
	public class ConvParameterType : IValueConverter
	{
		#region Connvert
		/// <summary>
		/// Converts a <see cref="JALRANIX.DALTATRO.COBie.API.Enums.ParameterTypes" /> to something consumable by <see cref="System.Windows" /> front ends.
		/// </summary>
		/// <param name="value">The <see cref="JALRANIX.DALTATRO.COBie.API.Enums.ParameterTypes" /> being converted.</param>
		/// <param name="targetType">The System.Windows type that the value is being converted to.</param>
		/// <param name="parameter">An optional converter that has been applied to the binding.</param>
		/// <param name="culture">Culture specific information about the value.</param>
		/// <returns>
		/// A <see cref="string" /> value that contains the <see cref="JALRANIX.DALTATRO.COBie.API.Enums.ParameterTypes" /> string.
		/// </returns>
		/// <exception cref="System.ArgumentException">thrown if the input value is not a <see cref="JALRANIX.DALTATRO.COBie.API.Enums.ParameterTypes" /> value.</exception>
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			// The result is the enum member name, a space, then the localized parameters label.
			// Null or any other type throws rather than showing an empty string.
			if ( value is Enums.ParameterTypes pt )
				return $"{pt} {CommonResources.Label_Parameters}";
			else
				throw new ArgumentException( "Value was not of type ParameterTypes" );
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
			// One-way only. Binding this converter TwoWay throws on write-back.
			throw new NotSupportedException();
		}
		#endregion
	}
}
