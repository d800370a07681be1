using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
	/// <summary>
	/// A class which localizes string values sourced from DALTATRO's Revit-facing services, which are stored in a fixed format (e.g. "OmniClass: 23.05.40")
	/// </summary>
	public interface IListValueLocalizer
	{
		/// <summary>
		/// Localize the display names for a RevitParameterGroup DataModel.
		/// </summary>
		/// <param name="group">The supplied RevitParameterGroup.</param>
		void LocalizeParameterGroup(RevitParameterGroupData group);
	}
}
