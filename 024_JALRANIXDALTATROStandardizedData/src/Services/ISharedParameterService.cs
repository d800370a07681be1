using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;


namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services
{
    /// <summary>
    /// Applies a data standard's shared parameters: writes them to a temp file, finds those a
    /// document lacks, and binds them.
    /// </summary>
    public interface ISharedParameterService
    {
        /// <summary>
        /// Creates a temp shared parameters file based on the specified parameter groups
        /// </summary>
        /// <param name="parameterGroups">The parameter groups to create in the file</param>
        /// <param name="revitApp">The revit application object</param>
        /// <returns>
        /// A <see cref="DefinitionFile" /> with the defined parameters
        /// </returns>
        DefinitionFile CreateTempSharedParametersFile(
            IEnumerable<SharedParameterGroupData> parameterGroups,
            Autodesk.Revit.ApplicationServices.Application revitApp);

        /// <summary>
        /// Binds the shared parameters.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="bindings">The bindings.</param>
        /// <param name="forceInstance">The parameters to be added as a instance parameter. They otherwise default to type parameters</param>
        /// <param name="bindFailures">The list to fill with parameters that fails to bind, for logging purposes</param>
        /// <param name="unsupportedTypes">The list to fill with parameters whose data type is not supported</param>
        /// <exception cref="InvalidOperationException"></exception>
        void BindSharedParameters(Document doc, Dictionary<SystemFunctions, List<ExternalDefinition>> bindings, IEnumerable<string> forceInstance, out List<string> bindFailures, out List<string> unsupportedTypes);

        /// <summary>
        /// Gets the parameters required to add to the project or family doc.
        /// </summary>
        /// <param name="doc">The project or family doc to scan existing parameters in.</param>
        /// <param name="definitionFile">The definition file containing the parameters.</param>
        /// <param name="requiredParameters">The required parameters.</param>
        /// <returns>The parameters required to add to the document, grouped by System Functions</returns>
        Dictionary<SystemFunctions, List<ExternalDefinition>> GetParametersRequiredToAdd(Document doc, DefinitionFile definitionFile, Dictionary<SystemFunctions, List<string>> requiredParameters);
    }
}
