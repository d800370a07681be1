using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services
{
    /// <summary>
    /// Defines the contract for a service that handles all logic related to shared parameter files.
    /// </summary>
    public interface ISharedParameterServiceSDTR
    {
        /// <summary>
        /// Creates a temporary Revit DefinitionFile from the provided parameter definitions.
        /// </summary>
        DefinitionFile CreateTempSharedParametersFile(IEnumerable<SharedParameterGroupDataTextFile> parameterGroups, Application revitApp);

        /// <summary>
        /// Binds shared parameters to the Revit document for specified functions and categories.
        /// </summary>
        void BindSharedParameters(
            Document doc,
            Dictionary<SystemFunctions, List<ExternalDefinition>> bindings,
            IEnumerable<SharedParameterDataTextFile> parameters,
            out List<string> bindFailures,
            out List<string> unsupportedTypes);

        /// <summary>
        /// Determines which parameters from a required set do not exist as project parameters
        /// or have insufficient bindings, returning a dictionary of ExternalDefinitions to add.
        /// </summary>
        Dictionary<SystemFunctions, List<ExternalDefinition>> GetParametersRequiredToAdd(
            Document doc,
            DefinitionFile definitionFile,
            Dictionary<SystemFunctions, List<string>> requiredParameters);
    }
}
