using System.Collections.Generic;
using System.ComponentModel;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
    /// <summary>
    /// A service for working with Built-In-Categories across multiple Revit versions.
    /// </summary>
    public interface IBuiltInCategoryService
    {
        /// <summary>
        /// Check if a Built-In-Category Id is valid in the currently used Revit version.
        /// </summary>
        /// <param name="id">The Id to validate.</param>
        /// <returns>True or false based on whether the Id is valid for use in the current Revit instance.</returns>
        bool IsCategoryIdValid(long id);
        /// <summary>
        /// Get the Display name for a Built-In-Category Id.
        /// </summary>
        /// <param name="id">The Id of the Built-In-Category.</param>
        /// <returns>The Name of the Built-In-Category.</returns>
        string GetBuiltInCategoryName(long id);
        /// <summary>
        /// Get the Id of a Built-In-Category.
        /// </summary>
        /// <param name="name">The name of the Built-In-Category.</param>
        /// <returns>The Id of the Built-In-Category.</returns>
        long GetBuiltInCategoryId([Localizable(false)]string name);
        /// <summary>
        /// Get a list of all Ids for Built-In-Categories deemed to be Fabrication.
        /// </summary>
        /// <returns>IEnumerable of Ids.</returns>
        IEnumerable<long> GetFabricationCategoryIds();
        /// <summary>
        /// Get the Ids of all Categories relevant for COBie.ComponentData ExtSystem mappings.
        /// </summary>
        /// <param name="mappingBaseParameterName">The Base Parameter for which the version-specific category set should be returned.</param>
        /// <returns>An IEnumerable of Ids.</returns>
        IEnumerable<long> GetVersionSpecificCategoriesForCOBie([Localizable(false)]string mappingBaseParameterName);
    }
}
