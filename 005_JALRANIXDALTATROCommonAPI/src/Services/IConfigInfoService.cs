using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
	/// <summary>
	/// An interface for retrieving limited information from a Configuration in order to allow it to be displayed in the Config-Manager and Config-Quickview.
	/// </summary>
	public interface IConfigInfoService
	{
		/// <summary>
		/// Get the Configuration entry for a passed file path.
		/// </summary>
		/// <param name="filePath">THe file path to the Configuration file.</param>
		/// <returns>Configuration entry.</returns>
		ConfigurationBase GetConfigurationFromFile(string filePath);
	}
}
