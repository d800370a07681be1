namespace JALRANIX.DALTATRO.Common.API.Services
{
	/// <summary>
	/// A service for retrieving paths and this such from a Revit.INI file.
	/// </summary>
	public interface IRevitIniService
	{
		/// <summary>
		/// Get the Collaboration Cache path from the Revit.INI file.
		/// </summary>
		/// <returns>A string representing the Collaboration Cache path.</returns>
		string GetCollaborationCachePath();
	}
}
