/*
 * Declares two workset checks, each taking a Check and returning nothing.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IWorkShareChecks
    {
        void Worksets(Check ck);
        void WorksetPlacement(Check ck);
    }
}
