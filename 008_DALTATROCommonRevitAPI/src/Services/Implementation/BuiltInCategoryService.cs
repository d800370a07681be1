/*
 * Translates between Revit built-in categories, their enum names and the long ids used by the
 * common API, and supplies fixed id lists for fabrication categories and COBie parameter mappings.
 * Every long id goes through the GetBicNumericValue and GetBuiltInCategoryObject extensions, so
 * the conversions in both directions match.
 */
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.Services;
using Autodesk.Revit.DB;

namespace DALTATRO.Common.RevitAPI.Services.Implementation
{
    public class BuiltInCategoryService : IBuiltInCategoryService
    {
        public bool IsCategoryIdValid(long id)
        {
            // The id counts as valid only when it is defined and its category is not INVALID; &&
            // skips the lookup when the id is not defined.
            return id.IsBuiltInCategoryDefined() && id.GetBuiltInCategoryObject() != BuiltInCategory.INVALID;
        }

        public string GetBuiltInCategoryName(long id)
        {
            return id.GetBuiltInCategoryObject().ToString();
        }

        public long GetBuiltInCategoryId(string name)
        {
            // Enum.IsDefined matches member names exactly and case-sensitively, so a numeric
            // string or a differently cased name gives -1, and a null name throws
            // ArgumentNullException.
            if (!System.Enum.IsDefined(typeof(BuiltInCategory), name))
            {
                return -1;
            }

            return ((BuiltInCategory)System.Enum.Parse(typeof(BuiltInCategory), name)).GetBicNumericValue();
        }

        public IEnumerable<long> GetFabricationCategoryIds()
        {
            // Select is lazy, so the conversion runs again on each enumeration of the result.
            return new List<BuiltInCategory>()
            {
                (BuiltInCategory)(-2008212),
                (BuiltInCategory)(-2008193),
                (BuiltInCategory)(-2008203),
                (BuiltInCategory)(-2008208),
                (BuiltInCategory)(-2008195)
            }.Select(x => x.GetBicNumericValue());
        }

        public IEnumerable<long> GetVersionSpecificCategoriesForCOBie(string mappingBaseParameterName)
        {
            var cobieOnCategories = new List<string>()
            {
                "COBie",
                "COBie.CreatedBy",
                "COBie.CreatedOn",
                "COBie.Type",
                "COBie.Type.Name",
                "COBie.Component"
            };
            
            // The ten ids come back only when the name exactly equals one of the six entries; any
            // other name, including null, gives an empty list.
            if (!cobieOnCategories.Contains(mappingBaseParameterName))
            {
                return new List<long>();
            }

            return new List<long>()
            {
                ((BuiltInCategory)(-2001055)).GetBicNumericValue(),
                ((BuiltInCategory)(-2001049)).GetBicNumericValue(),
                ((BuiltInCategory)(-2001043)).GetBicNumericValue(),
                ((BuiltInCategory)(-2001036)).GetBicNumericValue(),
                ((BuiltInCategory)(-2000985)).GetBicNumericValue(),
                ((BuiltInCategory)(-2001046)).GetBicNumericValue(),
                ((BuiltInCategory)(-2001058)).GetBicNumericValue(),
                ((BuiltInCategory)(-2001052)).GetBicNumericValue(),
                ((BuiltInCategory)(-2008232)).GetBicNumericValue(),
                ((BuiltInCategory)(-2008234)).GetBicNumericValue()
            };
        }
    }
}
