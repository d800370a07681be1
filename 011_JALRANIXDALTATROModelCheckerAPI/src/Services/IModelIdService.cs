/*
 * Declares one method that returns the current model id as a string.
 */
namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IModelIdService
    {
        string GetCurrentModelId();
    }
}
