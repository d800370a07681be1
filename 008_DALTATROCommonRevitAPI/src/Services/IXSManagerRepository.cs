using Autodesk.Revit.DB;
using JALRANIX.DALTATRO.Common.API.Enums;

namespace DALTATRO.Common.RevitAPI.Services
{
    /// <summary>
    /// Interface for XSManager repository operations.
    /// </summary>
    public interface IXSManagerRepository
    {
        /// <summary>
        /// Gets the XSManager for the specified document and software.
        /// </summary>
        /// <param name="doc">The Revit document (project or family).</param>
        /// <param name="software">The software title.</param>
        /// <returns>XSManager instance for the document.</returns>
        XSManager GetXSManager(Document doc, SoftwareTitles software);

        /// <summary>
        /// Forces recreation of the XSManager for the specified document.
        /// </summary>
        /// <param name="doc">The Revit document (project or family).</param>
        /// <param name="software">The software title.</param>
        /// <returns>Newly created XSManager instance.</returns>
        XSManager ForceRecreateManager(Document doc, SoftwareTitles software);

    }
}
