using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
    /// <summary>
    /// A service responsible for reading the .INI files Revit uses for storing user settings.
    /// </summary>
    public interface IIniService
    {
        /// <summary>
        /// Retrieve all the settings in an INI file.
        /// </summary>
        /// <param name="filePath">The path to the INI file.</param>
        /// <returns>A list of setting value pair objects.</returns>
        List<IniEntry> GetAllEntries(string filePath);
        /// <summary>
        /// Write a list of settings to an INI file.
        /// </summary>
        /// <param name="filePath">The path to the INI file.</param>
        /// <param name="entries">The entries to write to the file.</param>
        void WriteAllSettings(string filePath, IEnumerable<IniEntry> entries);
    }
}
