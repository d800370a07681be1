/*
 * Declares saving one RunState and loading it back.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IRunStateRepository
    {
        void SaveRunState(RunState runState);

        RunState GetRunState();
    }
}
