/*
 * Contract for converting built-in category ids to names and back, validating ids, and listing
 * fabrication and version-specific category ids.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace JALRANIX.DALTATRO.COBie.API.Services
{
    public interface IBuiltInCategoryService
    {
        bool IsCategoryIdValid(long id);
        string GetBuiltInCategoryName(long id);
        /// <summary>
        /// Localizable(false) marks the name as a fixed key, not display text to translate.
        /// </summary>
        long GetBuiltInCategoryId([Localizable(false)] string name);
        IEnumerable<long> GetFabricationCategoryIds();
        IEnumerable<long> GetVersionSpecificCategories([Localizable(false)] string mappingBaseParameterName);
    }
}
