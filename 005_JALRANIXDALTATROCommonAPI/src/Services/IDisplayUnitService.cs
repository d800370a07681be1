using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
    /// <summary>
    /// A service for translating Unit Type Enums to Unit Type Units based on system settings.
    /// </summary>
    public interface IDisplayUnitService
    {
        /// <summary>
        /// The method for returning a series of the valid units for a given unit type, accounting for Metric and Imperial as well as Revit dependent unit types.
        /// </summary>
        /// <param name="unitTypeEnumValue">The enum value to translate.</param>
        /// <returns>A series of viable units.</returns>
        List<DisplayUnitData> GetValidDisplayUnits(string unitTypeEnumValue);
    }
}
