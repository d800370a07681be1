namespace JALRANIX.DALTATRO.Common.API.Services
{
    /// <summary>
    /// A service that can be used to interact with the Model Checker Editor.
    /// </summary>
    public interface IModelCheckerConfiguratorService
    {
        /// <summary>
        /// Checks if the Model Checker Editor is installed and can be provided with its location.
        /// </summary>
        /// <returns></returns>
        bool IsConfiguratorInstalled();
        /// <summary>
        /// Starts the Model Checker Editor.
        /// </summary>
        void StartConfigurator();
    }
}
