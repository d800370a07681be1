/*
 * Decides, by trial parsing, whether a text value fits a ParameterTypes kind. A false result
 * always comes with the localized invalid-value message in the out parameter.
 */
using System.Globalization;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.Common.API.Validation
{
    /// <summary>
    /// Checks that a text value can be stored in a parameter of the given type.
    /// </summary>
    public class ParameterValueValidator
    {
        public bool AllowEmptyValues { get; set; }

        public bool Validate(string value, ParameterTypes type, out string message)
        {
            message = null;
            // Null and "" are judged only by AllowEmptyValues. Whitespace is not empty here and
            // goes on to the type checks.
            if (string.IsNullOrEmpty(value))
            {
                if (!AllowEmptyValues) { message = CommonResources.Error_InvalidInstanceValue; }
                return AllowEmptyValues;
            }
            bool valid;
            switch (type)
            {
                case ParameterTypes.Integer:
                    valid = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
                    break;
                case ParameterTypes.Number:
                    // The invariant culture is tried first ("1.5"), then the current culture, so
                    // "1,5" also passes under a comma-decimal culture.
                    valid = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _) || double.TryParse(value, out _);
                    break;
                case ParameterTypes.TrueFalse:
                    // The value is lowercased with the current culture before the lookup, so a
                    // match is case-insensitive.
                    valid = Constants.TrueOptions.Contains(value.ToLower()) || Constants.FalseOptions.Contains(value.ToLower());
                    break;
                case ParameterTypes.Element:
                    // Any text that parses as a long under the current culture passes, including
                    // negative numbers.
                    valid = long.TryParse(value, out _);
                    break;
                default:
                    // Every other type accepts any non-empty text.
                    valid = true;
                    break;
            }
            if (!valid) { message = CommonResources.Error_InvalidInstanceValue; }
            return valid;
        }
    }
}
