/*
 * Loads and saves equipment data configurations as text. GetConfig reads the text from an http
 * address or a local file and hands it to the injected translator to build the config object.
 * SaveConfig asks the same translator for the text and writes it to disk. Both methods record the
 * path they used on the config's FilePath.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.API.Localization;

namespace JALRANIX.DALTATRO.EquipmentData.API.Services.Implementation;

public class ConfigurationRepository : IConfigurationRepository<EquipmentDataConfig>
{
    private readonly IConfigurationTranslator _translator;
    public ConfigurationRepository(IConfigurationTranslator translator)
    {
        _translator = translator ?? throw new ArgumentNullException(nameof(translator));
    }

    /// <summary>
    /// A blank path returns null without reading anything.
    /// </summary>
    public EquipmentDataConfig? GetConfig(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath))
            return null;

        // The check is case-insensitive, so an address starting with "http" or "HTTPS" is fetched
        // over HTTP. The asynchronous calls are waited on synchronously.
        var text = filePath.ToLower().StartsWith("http") 
            ? ServiceContainer.HttpClient.GetStringAsync(filePath).GetAwaiter().GetResult()
            : File.ReadAllTextAsync(filePath).GetAwaiter().GetResult();

        var rootPath = Path.GetDirectoryName(filePath);

        // The file's directory becomes the root for resolving relative paths inside the
        // configuration. If there is no directory part, the method throws before parsing.
        var result = _translator.ParseConfiguration(text, rootPath ?? throw new InvalidOperationException(EquipmentDataResources.Error_InvalidPath));

        result.FilePath = filePath;

        return result;
    }

    /// <summary>
    /// The directory is created first so the write below cannot fail for a missing folder.
    /// </summary>
    public void SaveConfig(EquipmentDataConfig config, string filePath)
    {
        var rootPath = Path.GetDirectoryName(filePath);

        if (!Directory.Exists(rootPath))
        {
            Directory.CreateDirectory(rootPath ?? throw new InvalidOperationException(string.Format(CommonResources.Error_GetDirectoryFailed, filePath)));
        }

        var text = _translator.TranslateConfiguration(config, rootPath);

        // Any existing file is removed and then rewritten in full.
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }

        File.WriteAllText(filePath, text);

        config.FilePath = filePath;
    }
}
