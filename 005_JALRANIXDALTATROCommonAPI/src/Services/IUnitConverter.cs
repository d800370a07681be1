using System;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
    /// <summary>
    /// A simple service for converting values from UI facing to DB storage facing and vice versa.
    /// </summary>
    public interface IUnitConverter
    {
        /// <summary>
        /// Convert a value in a unit setting provided by the user interface into the specifically configured DB storage unit.
        /// </summary>
        /// <param name="value">Double of the value to translate.</param>
        /// <param name="units">The unit in which the value is expressed in.</param>
        /// <returns>A double expressing the value in the according DB unit.</returns>
        double ConvertToDbUnits(double value, DisplayUnitData units);
        /// <summary>
        /// Convert a value in the set DB storage unit into the unit as the setting specified.
        /// </summary>
        /// <param name="value">Double of the value to translate.</param>
        /// <param name="units">The unit in which the value is to be expressed in.</param>
        /// <returns>A double expressing the value in the according UI unit.</returns>
        double ConvertFromDbUnits(double value, DisplayUnitData units);
    }
}
