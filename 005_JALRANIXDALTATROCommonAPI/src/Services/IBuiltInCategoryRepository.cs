using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
	/// <summary>
	/// A service for retrieving the applicable data for Built-In-Categories.
	/// </summary>
	public interface IBuiltInCategoryRepository
	{
		/// <summary>
		/// Get all Built-In-Categories available in the mapping database.
		/// </summary>
		/// <returns>A list of BicData, Built-In-Category objects.</returns>
		List<BicData> GetAllBuiltInCategories();
		/// <summary>
		/// Get the set of Built-In-Categories that are valid for a given Revit version.
		/// </summary>
		/// <param name="revitVersion">The Revit version for which to retrieve the Build-In-Categories.</param>
		/// <returns>A list of valid Built-In-Category objects.</returns>
		List<BicData> GetBuiltInCategoriesForRevitVersion(int revitVersion);
	}
}
