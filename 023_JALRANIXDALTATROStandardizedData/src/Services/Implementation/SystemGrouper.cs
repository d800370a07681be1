/*
 * Splits classification systems by Function into SystemGroup objects, wrapping each system in a
 * ClassificationSystemVM and preselecting the first one in every group. Groups keep the order in
 * which their function first appears. For example, functions Space, Contact, Space yield a Space
 * group of two followed by a Contact group of one. An empty input yields an empty list.
 */
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.Core.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.StandardizedData.Core.Services.Implementation
{
    public class SystemGrouper : ISystemGrouper
    {
        public List<SystemGroup> GroupSystems(IEnumerable<ClassificationSystem> systems)
        {
            var result = new List<SystemGroup>();

            // Group things like contacts, spaces, facilities, etc.
            var grouped = systems.GroupBy(s => s.Function);

            // Now create our main tab view items by group.
            foreach (var grp in grouped)
            {
                // Building the group from its key means each entry added below has a matching
                // function.
                var systemGroup = new SystemGroup(grp.Key);  
                foreach (var entry in grp)
                {
                    systemGroup.ClassificationSystems.Add(new ClassificationSystemVM(entry));
                }
                systemGroup.SelectedSystem = systemGroup.ClassificationSystems.FirstOrDefault();
                result.Add(systemGroup);
            }

            return result;
        }
    }
}
