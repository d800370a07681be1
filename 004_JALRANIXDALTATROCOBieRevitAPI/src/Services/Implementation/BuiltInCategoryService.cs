/*
 * Converts between numeric category ids, BuiltInCategory enum names and fixed lists of category
 * ids, using extension methods from the common Revit API library. Lookups that fail return -1 or
 * an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.COBie.API.Services;
using DALTATRO.Common.RevitAPI;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation
{
    public class BuiltInCategoryService : IBuiltInCategoryService
    {
        public bool IsCategoryIdValid(long id)
        {
            // The && short-circuits, so the resolved category is only requested and compared with
            // -1 once the id is known to be defined.
            return id.IsBuiltInCategoryDefined() && (long)id.GetBuiltInCategoryObject() != -1;
        }

        public string GetBuiltInCategoryName(long id)
        {
            return id.GetBuiltInCategoryObject().ToString();
        }

        public long GetBuiltInCategoryId(string name)
        {
            // Checking Enum.IsDefined first keeps Enum.Parse from throwing on unknown names. The
            // check is case-sensitive, so a name differing only in case returns -1. A null name
            // still throws ArgumentNullException.
            return !Enum.IsDefined(typeof(BuiltInCategory), name) ? -1 : ((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), name)).GetBicNumericValue();
        }

        public IEnumerable<long> GetFabricationCategoryIds()
        {
            // Select is deferred, so the numeric conversion reruns each time the result is
            // enumerated.
            return new List<BuiltInCategory>
            {
                (BuiltInCategory)(-2008212), (BuiltInCategory)(-2008193),
                (BuiltInCategory)(-2008203), (BuiltInCategory)(-2008208),
                (BuiltInCategory)(-2008195)
            }.Select(x => x.GetBicNumericValue());
        }

        // Versions of Revit older than this cannot create these elements and therefore can have no instances of them in the model
        public IEnumerable<long> GetVersionSpecificCategories(string mappingBaseParameterName)
        {
            var componentOnlyArray = new List<string>(new[]
            {
                "COBie",
                "COBie.CreatedBy",
                "COBie.CreatedOn",
                "COBie.Type",
                "COBie.Type.Name",
                "COBie.Component"
            });

            // List.Contains needs an exact, case-sensitive match, so any other name, null
            // included, gets an empty list.
            if (!componentOnlyArray.Contains(mappingBaseParameterName))
            {
                return new List<long>();
            }

            // Returns these ten ids in the listed order.
            return new List<long>(new[]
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
            });
        }
    }
}
