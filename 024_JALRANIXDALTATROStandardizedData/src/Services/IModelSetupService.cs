using JALRANIX.DALTATRO.StandardizedData.API.Services;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services
{
    /// <summary>
    /// Both methods leave the application's shared parameter file path as it was before the call,
    /// on a best-effort basis.
    /// </summary>
    public interface IModelSetupService
    {
        /// <summary>
        /// Binds project parameters with definitions file (.txt).
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="sharedParametersPath">Shared parameters file.</param>
        void BindParametersFromFile(Document doc, string sharedParametersPath, IExcelFile file);

        /// <summary>
        /// Binds project parameters with definitions from an Excel file.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="file">Excel file.</param>
        void BindParametersFromDb(Document doc, IExcelFile file);
    }
}
