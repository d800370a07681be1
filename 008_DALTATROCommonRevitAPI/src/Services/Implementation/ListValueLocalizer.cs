/*
 * Replaces a parameter group's display name with Revit's localized label, but only for the
 * built-in group ids cached once when the localizer is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using Autodesk.Revit.DB;

namespace DALTATRO.Common.RevitAPI.Services.Implementation
{
    public class ListValueLocalizer : IListValueLocalizer
    {
        private readonly List<string> _groupIds;

        public ListValueLocalizer()
        {
            _groupIds = ParameterUtils.GetAllBuiltInGroups().Select(x=>x.TypeId).ToList();
        }

        public void LocalizeParameterGroup(RevitParameterGroupData group)
        {
            if (string.IsNullOrWhiteSpace(group.DisplayName))
            {
                return;
            }

            try
            {
                // The literal string "null" stands for no group and gets the label of an empty
                // ForgeTypeId.
                if (group.Id == "null")
                {
                    group.DisplayName = LabelUtils.GetLabelForGroup(new ForgeTypeId());
                    return;
                }

                // Unknown ids keep their current name. So does any call whose Revit lookup throws,
                // because the catch swallows every exception.
                if (!_groupIds.Contains(group.Id))
                {
                    return;
                }

                group.DisplayName = LabelUtils.GetLabelForGroup(new ForgeTypeId(group.Id));

            }
            catch
            {
                //eat it.
            }
        }
    }
}
