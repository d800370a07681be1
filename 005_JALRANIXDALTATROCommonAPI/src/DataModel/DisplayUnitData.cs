/*
 * Immutable pair of a unit's enum value and its display text, with neither allowed to be null.
 */
using System;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
	public class DisplayUnitData
	{
		public string EnumValue { get; }
		public string DisplayValue { get; }

		public DisplayUnitData(string enumValue, string displayValue)
		{
			EnumValue = enumValue ?? throw new ArgumentNullException(nameof(enumValue));
			DisplayValue = displayValue ?? throw new ArgumentNullException(nameof(displayValue));
		}
	}
}
