using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
	public interface ISettingsService
	{
		/// <summary>
		/// Loads and saves the complete DALTATROSettings bundle.
		/// </summary>
		DALTATROSettings GetSettings();
		void SaveSettings(DALTATROSettings settings);
	}
}
