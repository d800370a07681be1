using JALRANIX.DALTATRO.SharedParameters.API.DataModel;

namespace JALRANIX.DALTATRO.SharedParameters.API.Services;

/// <summary>
/// Translator that creates configuration text from a <see cref="SharedParameterConfiguration"/> model or vice versa
/// </summary>
public interface IConfigurationTranslator
{
	/// <summary>
	/// Creates configuration text based on the source configuration
	/// </summary>
	public string TranslateConfiguration(SharedParameterConfiguration config);

	/// <summary>
	/// Parses configuration text to a <see cref="SharedParameterConfiguration"/>
	/// </summary>
	public SharedParameterConfiguration ParseConfiguration(string configText);
}
