/*
 * Declares one parameterless entry point for running an automation.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services
{
    public interface IAutomationHandler
    {
        void RunAutomation();
    }
}
