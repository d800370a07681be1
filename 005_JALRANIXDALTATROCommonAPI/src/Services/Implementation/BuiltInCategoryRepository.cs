/*
 * Builds a merged category list once, in the constructor, from the embedded per-year JSON
 * resources; the two query methods only read that list afterwards. Each category record ends up
 * holding every year whose resource lists its Id.
 */
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.DataModel;
using Newtonsoft.Json;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    /// <summary>
    /// Reads the embedded RevitCategories_&lt;year&gt;.json files (the lists the admin tools export);
    /// a category is supported in each year whose file holds it.
    /// </summary>
    public class BuiltInCategoryRepository : IBuiltInCategoryRepository
    {
        private readonly List<BicData> _categories = new List<BicData>();

        public BuiltInCategoryRepository()
        {
            var assembly = typeof(BuiltInCategoryRepository).Assembly;
            var resourceNames = assembly.GetManifestResourceNames();
            // Covers years 2021 through 2026. A year with no matching resource name is skipped
            // without error.
            for (var year = 2021; year < 2027; year++)
            {
                var resourceName = $"{typeof(CommonUtility).Namespace}.Resources.RevitCategories_{year}.json";
                if (!resourceNames.Contains(resourceName)) { continue; }
                foreach (var category in JsonConvert.DeserializeObject<List<BicData>>(CommonUtility.GetEmbeddedText(assembly, resourceName)))
                {
                    // Records are merged by Id. The first file holding an Id supplies the kept
                    // object, and later years only add their year to it. For example, an Id in the
                    // 2022 and 2024 files ends with 2022 and 2024 in SupportedRevitVersions. The
                    // Contains check keeps a year from being added twice.
                    var known = _categories.FirstOrDefault(x => x.Id == category.Id);
                    if (known == null) { _categories.Add(known = category); }
                    if (!known.SupportedRevitVersions.Contains(year)) { known.SupportedRevitVersions.Add(year); }
                }
            }
        }

        /// <summary>
        /// The list is a new copy, but the BicData objects in it are the repository's own, so
        /// changing one changes later results.
        /// </summary>
        public List<BicData> GetAllBuiltInCategories() => _categories.ToList();

        public List<BicData> GetBuiltInCategoriesForRevitVersion(int revitVersion) => _categories.Where(x => x.SupportedRevitVersions.Contains(revitVersion)).ToList();
    }
}
