using System;
using System.Diagnostics;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    /// <summary>
    /// A class representing a setting-value pair, which is how Revit stores all of its user settings.
    /// </summary>
    [DebuggerDisplay("[{Section}]{Parameter} = {Value}")]
    public class IniEntry
    {
        /// <summary>
        /// Section and parameter are required non-null; a null value is stored as an empty string.
        /// </summary>
        public string Section { get; }
        public string Parameter { get; }
        public string Value { get; }

        /// <summary>
        /// The constructor for the settings.
        /// </summary>
        /// <param name="section">The section in which this setting is stored.</param>
        /// <param name="parameter">The name of the setting.</param>
        /// <param name="value">The content/value of the setting.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the section or parameter submitted is null.
        /// </exception>
        public IniEntry(string section, string parameter, string value)
        {
            // Parameter is checked before section, so when both are null the exception names
            // parameter.
            Parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
            Section = section ?? throw new ArgumentNullException(nameof(section));
            Value = value ?? string.Empty;
        }
    }
}
