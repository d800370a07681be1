/*
 * Filters a sequence of contact fields to those the requirement service marks as required or, when
 * Invert is set, to those it does not; ConvertBack is not supported.
 */
using JALRANIX.DALTATRO.COBie.API.Services;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.Core.Converters
{
	public class ConvRequiredFields : IValueConverter
	{
		#region Properties
		public IFieldRequirementService FieldRequirementService { get; set; }
		public bool Invert { get; set; }
		#endregion

		#region Implementation of IValueConverter
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var cfs = value as IEnumerable<ContactField>;

			if ( value is not IEnumerable<ContactField> )
				throw new ArgumentException( "Value was not a contact field set" );
			// Returns a lazy query, so FieldRequirementService must be set before the result is
			// enumerated, and each enumeration asks the service again.
			return cfs.Where(x=>
			{
				var r = FieldRequirementService.IsFieldRequired(x);
				return Invert ? !r : r;
			});
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
