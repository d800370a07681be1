/*
 * Converts values between a display unit and Revit's internal units, building a ForgeTypeId from
 * the unit data's EnumValue on each call; for the same unit data the two methods are inverses.
 */
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using Autodesk.Revit.DB;

namespace DALTATRO.Common.RevitAPI.Services.Implementation
{
    public class UnitConverter : IUnitConverter
    {
        public double ConvertToDbUnits(double value, DisplayUnitData units)
        {
            var options = new ForgeTypeId(units.EnumValue);
            return UnitUtils.ConvertToInternalUnits(value, options);
        }

        public double ConvertFromDbUnits(double value, DisplayUnitData units)
        {
            var options = new ForgeTypeId(units.EnumValue);
            return UnitUtils.ConvertFromInternalUnits(value, options);
        }
    }
}
