/*
 * Maps each COBie parameter kind to the name of the parameter that holds its category, depending
 * on whether the document is a family. Unknown kinds give null, and in a family every kind except
 * CobieType gives null.
 */
using Autodesk.Revit.DB;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.Revit.API.Services;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.Services.Implementation
{
    /// <summary>
    /// The COBie category parameters of the COBie extension; a family only has the type one.
    /// </summary>
    public class CobieDataService : ICobieDataService
    {
        public string GetCobieParameterName(CobieParameterType paramType, Document doc)
        {
            // For example, CobieSpaces gives COBie.Space.Category in a project but null in a
            // family.
            if (doc.IsFamilyDocument)
                return paramType == CobieParameterType.CobieType ? "COBie.Type.Category" : null;

            switch (paramType)
            {
                case CobieParameterType.CobieType:
                    return "COBie.Type.Category";
                case CobieParameterType.CobieTypeType:
                    return "COBie.System.Category";
                case CobieParameterType.CobieProject:
                    return "COBie.Facility.Category";
                case CobieParameterType.CobieSpaces:
                    return "COBie.Space.Category";
                default:
                    return null;
            }
        }
    }
}
