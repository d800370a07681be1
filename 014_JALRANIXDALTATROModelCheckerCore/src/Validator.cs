using System.Globalization;
using System.Windows.Controls;

using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Core;

/// <summary>
/// Class for the input validation
/// </summary>
public class Validator : ValidationRule
{
    /// <summary>
    /// Must be set before validation runs. While it is null, every value fails.
    /// </summary>
    public Filter MyFilter { get; set; }

    #region Validation

    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        if (MyFilter == null)
        {
            return new ValidationResult(false, MCResources.Wanring_NoFilterOnValidation);
        }

        // convert to string
        var str = value as string;
        // check if happy
        if (!Utility.IsValueValidForFilter(MyFilter, str, cultureInfo, out var error))
        {
            return new ValidationResult(false, error);
        }
        // return Ok if happy
        return new ValidationResult(true, null);
    }
    #endregion
}

/// <summary>
/// Class for the input validation
/// </summary>
public class ValidatorNumeric : ValidationRule
{
    public UnitClasses UnitClass { get; set; }

    #region Validation

    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        //irrelevant if check is non-numeric, i.e. gets no unit dropdown
        if (UnitClass == UnitClasses.None) return new ValidationResult(true, null);
        
        //check if <value> is a number at all
        if (!double.TryParse(value?.ToString(), System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentCulture, out _))
        {
            return new ValidationResult(false, MCResources.Validation_InvallidNumber);
        }
        //return Ok if happy
        return new ValidationResult(true, null);
    }
    #endregion
}
