/*
 * Collects Revit's built-in parameter groups once, at construction, as type id and display label
 * pairs sorted by label, and returns that list on request.
 */
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace DALTATRO.Common.RevitAPI.Services.Implementation
{
    public class RevitParameterGroupService : IRevitParameterGroupService
    {
        private readonly List<RevitParameterGroupData> _groups;

        public RevitParameterGroupService()
        {
            _groups = new List<RevitParameterGroupData>();

            IList<ForgeTypeId> groups = ParameterUtils.GetAllBuiltInGroups();

            foreach (ForgeTypeId groupId in groups)
            {
                RevitParameterGroupData groupData =
                    new RevitParameterGroupData(groupId.TypeId, LabelUtils.GetLabelForGroup(groupId));

                _groups.Add(groupData);
            }

            // OrderBy is stable, so groups with equal labels keep the order the API returned them
            // in.
            _groups = _groups.OrderBy(x => x.DisplayName).ToList();
        }

        public List<RevitParameterGroupData> GetGroups()
        {
            // Returns the same list on every call, so edits one caller makes are seen by later
            // callers.
            return _groups;
        }
    }
}
