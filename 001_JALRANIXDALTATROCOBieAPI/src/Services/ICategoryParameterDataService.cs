/*
 * SettingsService passes the parameter map's mappings here to build the default attribute
 * template.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.API.Services
{
    public interface ICategoryParameterDataService
    {
        List<CategoryParameterData> GetParameterData(IEnumerable<ParameterMapping> mappings);
    }
}
