/*
 * Loads and saves shared parameter configurations as text through the injected translator. It
 * reads from a web address or a local file, writes only to local files, and records the path used
 * in the configuration's FilePath.
 */
using System;
using System.IO;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.SharedParameters.API.DataModel;
using JALRANIX.DALTATRO.SharedParameters.API.Localization;

namespace JALRANIX.DALTATRO.SharedParameters.API.Services.Implementation;

/// <summary>
/// Repository for retrieving and saving shared parameter configuration
/// </summary>
public class SharedParameterConfigRepository : IConfigurationRepository<SharedParameterConfiguration>
{
	private readonly IConfigurationTranslator _translator;

	public SharedParameterConfigRepository(IConfigurationTranslator translator)
	{
		_translator = translator ?? throw new ArgumentNullException(nameof(translator));
	}

	public SharedParameterConfiguration GetConfig(string filePath)
	{
		string content;
		// Any path starting with "http" in any letter case, "https" included, is fetched with the
		// shared HttpClient; both branches block until the text arrives.
		if (filePath.ToLower().StartsWith("http"))
		{
			content = ServiceContainer.HttpClient.GetStringAsync(filePath).GetAwaiter().GetResult();
		}
		else
		{
			content = File.ReadAllTextAsync(filePath).GetAwaiter().GetResult();
		}

		var config = _translator.ParseConfiguration(content);
		// For web sources FilePath holds the URL itself.
		config.FilePath = filePath;
		return config;
	}

	public void SaveConfig(SharedParameterConfiguration configuration, string filePath)
	{
		var directory = Path.GetDirectoryName(filePath);
		if (!Directory.Exists(directory))
		{
			Directory.CreateDirectory(directory ??
			                          throw new InvalidOperationException(
				                          string.Format(CommonResources.Error_GetDirectoryFailed, filePath)));
		}

		// Translating before deleting means a translation failure leaves any existing file
		// untouched.
		var configText = _translator.TranslateConfiguration(configuration);
		if (File.Exists(filePath))
		{
			File.Delete(filePath);
		}

		File.WriteAllText(filePath, configText);
		configuration.FilePath = filePath;
	}
}
