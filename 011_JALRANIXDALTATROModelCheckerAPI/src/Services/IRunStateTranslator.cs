/*
 * Declares converting a RunState to its stored string value and back again.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IRunStateTranslator
    {
        RunState GetRunStateFromStorage(string storageValue);

        string GetStorageValue(RunState runState);
    }
}
