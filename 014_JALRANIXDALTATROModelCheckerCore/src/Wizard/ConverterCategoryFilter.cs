/*
 * Converts between CategoryFilters values and their display strings from
 * WizardEnums.GetDisplayValue, so a list of filter names can be bound to an enum property.
 */
using JALRANIX.DALTATRO.Common.API.Localization;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard
{
    public class ConverterCategoryFilter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            WizardEnums.CategoryFilters data;
            // Anything other than a CategoryFilters value, including null, is shown as the common
            // error text instead of causing an exception.
            if (value is WizardEnums.CategoryFilters cat)
                data = cat;
            else
                return CommonResources.DefaultText_Error;
            
            return WizardEnums.GetDisplayValue(data);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty selection maps back to All.
            if (value == null)
                return WizardEnums.CategoryFilters.All;

            // Scans every defined value for the one whose display string equals the incoming text;
            // the sequence is not nullable, so text that matches nothing gives the enum's default
            // value rather than null.
            WizardEnums.CategoryFilters? filter = ((WizardEnums.CategoryFilters[])Enum.GetValues(typeof(WizardEnums.CategoryFilters))).Cast<WizardEnums.CategoryFilters>().FirstOrDefault(x=> WizardEnums.GetDisplayValue(x) == value.ToString());
            return filter.Value;
        }
    }
}
