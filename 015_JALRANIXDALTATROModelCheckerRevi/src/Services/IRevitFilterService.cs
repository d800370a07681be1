/*
 * Maps a checker Filter definition to a Revit ElementFilter, with one method per criterion such as
 * category, family, level, phase, view or workset, so each result can be passed to a collector's
 * WherePasses.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services
{
    public interface IRevitFilterService
    {
        ElementFilter GetCategoryFilter(Filter flt);
        ElementFilter GetDesignOptionFilter(Filter flt);
        ElementFilter GetFamilyFilter(Filter flt);
        ElementFilter GetTypeOrInstanceFilter(Filter flt);
        ElementFilter GetLevelFilter(Filter flt);
        ElementFilter GetPhaseFilter(Filter flt);
        ElementFilter GetPhaseStatusFilter(Filter flt);
        ElementFilter GetStructuralTypeFilter(Filter flt);
        ElementFilter GetApiTypeFilter(Filter flt);
        ElementFilter GetViewFilter(Filter flt);
        ElementFilter GetWorksetFilter(Filter flt);
    }
}
