using System.Diagnostics;
using System.IO;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    /// <summary>
    /// Finds and starts the separately installed Model Checker Configurator program.
    /// </summary>
    public class ModelCheckerConfiguratorService : IModelCheckerConfiguratorService
    {
        private readonly string _configuratorPath;

        public ModelCheckerConfiguratorService(string configuratorPath = null)
        {
            _configuratorPath = configuratorPath ?? Path.Combine(Path.GetDirectoryName(typeof(ModelCheckerConfiguratorService).Assembly.Location) ?? string.Empty, "ModelCheckerConfigurator.exe");
        }

        public bool IsConfiguratorInstalled() => File.Exists(_configuratorPath);

        public void StartConfigurator()
        {
            Process.Start(new ProcessStartInfo(_configuratorPath) { UseShellExecute = true });
        }
    }
}
