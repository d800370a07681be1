/*
 * Lists the display units valid for a unit type. The injected parameter-type service turns the
 * type's enum value into a storage value, which is wrapped as a ForgeTypeId for UnitUtils, and
 * each returned unit is paired with its Revit label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using Autodesk.Revit.DB;

namespace DALTATRO.Common.RevitAPI.Services.Implementation
{
    public class DisplayUnitService : IDisplayUnitService
    {
        private readonly IRevitParameterTypeService _parameterTypeService;

        public DisplayUnitService(IRevitParameterTypeService parameterTypeService)
        {
            _parameterTypeService = parameterTypeService ?? throw new ArgumentNullException(nameof(parameterTypeService));
        }
        public List<DisplayUnitData> GetValidDisplayUnits(string unitTypeEnumValue)
        {
            var units = UnitUtils.GetValidUnits(new ForgeTypeId(_parameterTypeService.GetStorageValue(unitTypeEnumValue)));
            return units.Select(x => new DisplayUnitData(x.TypeId, LabelUtils.GetLabelForUnit(x))).ToList();
        }
    }
}
