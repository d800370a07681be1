using System.IO;
using System.Reflection;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    /// <summary>
    /// Finds and loads the Model Checker Configurator assembly installed beside this one; CmdConfigurator opens its window.
    /// </summary>
    public class ModelCheckerConfiguratorService : IModelCheckerConfiguratorService
    {
        private readonly string _configuratorPath = Path.Combine(Path.GetDirectoryName(typeof(ModelCheckerConfiguratorService).Assembly.Location) ?? string.Empty, "DALTATRO.ModelChecker.Configurator.dll");

        public bool IsConfiguratorInstalled() => File.Exists(_configuratorPath);

        public void StartConfigurator()
        {
            Assembly.LoadFrom(_configuratorPath);
        }
    }
}
