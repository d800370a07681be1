/*
 * Builds one process-wide set of standardized-data services and exposes them as static read-only
 * properties. Services that need no other service are created by property initializers. The
 * language runs these in textual order before the static constructor body. The constructor then
 * creates the remaining services, so each one receives instances that already exist.
 * ManagerService takes many of the other services, and UIManager is built last on top of it.
 * Everything is created on first access to any member of the class, and an exception thrown there
 * surfaces as a TypeInitializationException.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Core.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

namespace JALRANIX.DALTATRO.StandardizedData.Core;

public static class ServiceManagerStandardizedData
{
    public static IManagerService ManagerService { get; }
    public static INotifyService NotifyService { get; } = new NotifyService();
    public static IUIManager UIManager { get; }
    public static IClassificationDatabaseService ClassificationDatabaseService { get; }
    public static ILocalCacheService LocalCacheService { get; }
    public static ISystemExtractor SystemGroupExtractor { get; }
    public static IDbRepository DbRepository { get; }
    public static ISystemGrouper Grouper { get; }
    public static IFileDownloader FileDownloader { get; } = new FileDownloader();
    public static IExcelFileService ExcelFileService { get; } = new ExcelFileService();
    public static IClassificationSystemService ClassificationSystemService { get; } = new ClassificationSystemService();
    /// <summary>
    /// Read from the shared setting service only once, during type initialization, so
    /// ServiceContainer.SettingService must already work when this class is first touched.
    /// </summary>
    public static SettingsStandardizedData Settings { get; } = ServiceContainer.SettingService.GetSettings().StandardizedData;
    public static IDbPublicDataService PublicDataService { get; }
    public static IConfigurationService ConfigurationService { get; } = new ConfigurationService();
    public static IRecentFileService RecentFileService { get; } = new RecentFileService("CM");
    public static IDownloadService DownloadService { get; }
    /// <summary>
    /// Order matters here. PublicDataService must exist before ClassificationDatabaseService, and
    /// LocalCacheService before DownloadService. All of these must exist before ManagerService.
    /// Moving a line earlier would pass a property that is still null.
    /// </summary>
    static ServiceManagerStandardizedData()
    {
        Grouper = new SystemGrouper();
        DbRepository = new DBRepository();
        PublicDataService = new DbPublicDataService(ConfigurationService);
        ClassificationDatabaseService = new ClassificationDatabaseService(PublicDataService);

        LocalCacheService = new LocalCacheService(FileDownloader);
        SystemGroupExtractor = new SystemExtractor(ClassificationSystemService);
        DownloadService = new DownloadService(LocalCacheService);
        ManagerService = new ManagerService(LocalCacheService, SystemGroupExtractor, ExcelFileService, DbRepository, Grouper, NotifyService, ServiceContainer.SettingService,
                ClassificationDatabaseService, RecentFileService, ConfigurationService, DownloadService);
        UIManager = new UIManager(ManagerService);
    }

}
