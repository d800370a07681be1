using System;
using System.IO;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.Services.Implementation;

/// <summary>
/// <see cref="IConfigurationRepository{T}"/> implementation designed to handle reading and writing of shared file-based configurations
/// </summary>
public class ConfigurationRepositoryFile : IConfigurationRepository<RoomAndAreaSyncConfig>, IConfigurationRepository {
    private readonly IConfigurationTranslator _translator;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationRepositoryFile"/> class.
    /// </summary>
    /// <param name="translator">The translator used to convert between configuration objects and their serialized representations (e.g., XML or text).</param>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="translator"/> is <see langword="null"/>.</exception>
    public ConfigurationRepositoryFile(IConfigurationTranslator translator) {
        _translator = translator ?? throw new ArgumentNullException(nameof(translator));
    }
    
    /// <inheritdoc/>
    public RoomAndAreaSyncConfig GetConfig(string filePath) {
        // Any path starting with "http" (case-insensitive, so "https" too) is fetched over the
        // shared HttpClient; everything else is read from disk. Both calls block on the async
        // result.
        var text = filePath.ToLower().StartsWith("http")
            ? ServiceContainer.HttpClient.GetStringAsync(filePath).GetAwaiter().GetResult()
            : File.ReadAllTextAsync(filePath).GetAwaiter().GetResult();
        // For a URL this yields the URL's parent segment, which the translator then uses to
        // resolve a relative shared parameter path.
        var directoryForRelativePaths = Path.GetDirectoryName(filePath);
        return _translator.ParseConfiguration(text, directoryForRelativePaths);
    }

    /// <inheritdoc/>
    public void SaveConfig(RoomAndAreaSyncConfig? config, string filePath) {
        if(config == null) throw new ArgumentNullException(nameof(config));
        // The directory is taken before translating so the shared parameter path can be written
        // relative to where the file will live.
        var directoryForRelativePaths = Path.GetDirectoryName(filePath);
        if (!Directory.Exists(directoryForRelativePaths)) {
            // GetDirectoryName returns null for a root or empty path; that case stops here before
            // anything is written.
            Directory.CreateDirectory(directoryForRelativePaths ?? throw new InvalidOperationException(string.Format(CommonResources.Error_GetDirectoryFailed, filePath)));
        }
        var contents = _translator.TranslateConfiguration(config, directoryForRelativePaths);
        // The old file is removed only after translation succeeded, so a throwing translator
        // leaves the existing file in place.
        if (File.Exists(filePath)) {
            File.Delete(filePath);
        }
        File.WriteAllText(filePath, contents);
    }
}
