using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
	/// <summary>
	/// Reads settings stored in the older layout and converts them into the current DALTATROSettings
	/// model.
	/// </summary>
	public interface ISettingsMigrationService
	{
		DALTATROSettings MigratePre2022_02(string baseFolder = null);
	}
}
