/*
 * Declares a lookup that returns prebuilt options for one check type enum value.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IPreBuiltOptionsService
    {
        IPrebuiltOptions GetPrebuiltOptions(Enums.CheckTypes checkType);
    }
}
