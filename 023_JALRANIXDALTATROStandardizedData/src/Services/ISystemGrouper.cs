/*
 * Turns a flat sequence of classification systems into one SystemGroup per function, each holding
 * view models of its systems.
 */
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.DataModel;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.StandardizedData.Core.Services
{
    public interface ISystemGrouper
    {
        List<SystemGroup> GroupSystems(IEnumerable<ClassificationSystem> systems);
    }
}
