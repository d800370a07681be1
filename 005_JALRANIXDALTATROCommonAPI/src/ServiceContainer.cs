/*
 * Keeps the services shared by the tools as static lazily created singletons: each is built on the
 * first read of its property and then reused, and Lazy's default thread-safe mode gives concurrent
 * first readers one instance. UnitConverter alone is a plain settable property.
 */
using System;
using System.Net.Http;
using JALRANIX.DALTATRO.Common.API.Logger;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;

namespace JALRANIX.DALTATRO.Common.API
{
    /// <summary>
    /// Shared services of all DALTATRO tools, each created on first use.
    /// </summary>
    public static class ServiceContainer
    {
        /// <summary>
        /// The settings service and its migration service each get their own IniService instance.
        /// </summary>
        private static readonly Lazy<ISettingsService> _settingService = new Lazy<ISettingsService>(() => new SettingsService(new IniService(), new SettingsMigrationService(new IniService())));
        private static readonly Lazy<IModelCheckerConfiguratorService> _configuratorService = new Lazy<IModelCheckerConfiguratorService>(() => new ModelCheckerConfiguratorService());
        /// <summary>
        /// One HttpClient serves every caller for the life of the process.
        /// </summary>
        private static readonly Lazy<HttpClient> _httpClient = new Lazy<HttpClient>(() => new HttpClient());
        private static readonly Lazy<ILogger> _commonLogger = new Lazy<ILogger>(() => new FileLogger());

        public static ISettingsService SettingService => _settingService.Value;
        public static IModelCheckerConfiguratorService ModelCheckerConfiguratorService => _configuratorService.Value;
        public static HttpClient HttpClient => _httpClient.Value;
        public static ILogger CommonLogger => _commonLogger.Value;
        /// <summary>
        /// Set by the Revit commands that convert display units; null until then.
        /// </summary>
        public static IUnitConverter UnitConverter { get; set; }
    }
}
