/*
 * Loads and saves a configuration of a ConfigurationBase-derived type, addressed by file path.
 */
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
	public interface IConfigurationRepository<T> where T : ConfigurationBase
	{
		T GetConfig(string filePath);
		void SaveConfig(T config, string filePath);
	}
}
