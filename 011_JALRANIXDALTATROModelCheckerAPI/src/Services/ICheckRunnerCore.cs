/*
 * Declares one entry point that runs a single Check object.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface ICheckRunnerCore
    {
        void RunCheck(Check check);
    }
}
