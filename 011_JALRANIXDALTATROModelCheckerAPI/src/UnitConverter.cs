using System.Globalization;
using System.Text.RegularExpressions;

namespace JALRANIX.DALTATRO.ModelChecker.API
{
    /// <summary>
    /// Reads typed lengths into decimal feet, the unit Revit stores lengths in.
    /// </summary>
    public static class UnitConverter
    {
        /// <summary>
        /// Metric text such as "1200mm", "120 cm" or "1.2m"; a bare number is millimetres.
        /// </summary>
        public static bool GetDecimalFeetFromMetric(string text, ref double value)
        {
            var m = Regex.Match(text?.Trim().ToLowerInvariant() ?? string.Empty, @"^(-?[0-9]*[.,]?[0-9]+)\s*(mm|cm|m)?$");
            if (!m.Success || !double.TryParse(m.Groups[1].Value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                return false;
            var metres = m.Groups[2].Value switch { "m" => number, "cm" => number / 100, _ => number / 1000 };
            value = metres / 0.3048;
            return true;
        }

        /// <summary>
        /// Imperial text such as 10' 6", 10'-6", 10' or 6"; a bare number is feet.
        /// </summary>
        public static bool GetDecimalFeetFromImperial(string text, ref double value)
        {
            var m = Regex.Match(text?.Trim() ?? string.Empty, @"^(?:(-?[0-9]*\.?[0-9]+)\s*')?\s*-?\s*(?:([0-9]*\.?[0-9]+)\s*"")?$");
            if (!m.Success || (!m.Groups[1].Success && !m.Groups[2].Success))
            {
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var feet)) return false;
                value = feet;
                return true;
            }
            var ft = m.Groups[1].Success ? double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
            var inch = m.Groups[2].Success ? double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : 0;
            value = ft + (ft < 0 ? -inch : inch) / 12;
            return true;
        }
    }
}
