using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services
{
    /// <summary>
    /// Service providing COBie information.
    /// </summary>
    public interface ICobieDataService
    {
        /// <summary>
        /// Gets a hold on named parameter pair of the specific COBie parameter name as a string.
        /// Matches document type (PROJECT vs FAMILY).
        /// </summary>
        /// <param name="paramType"><see cref="CobieParameterType"/> to get the name of.</param>
        /// <param name="doc">Document the name is to be find in.<para/>Locates either project parameter name or family parameter name, depending on document type.</param>
        /// <returns>Actual Revit parameter name.</returns>
        string GetCobieParameterName(CobieParameterType paramType, Document doc);
    }
}
