using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace DALTATRO.Common.RevitAPI.Services
{
    /// <summary>
    /// Services related to binding shared parameters to Revit families and projects
    /// </summary>
    public interface ISharedParameterBindingService
    {
        /// <summary>
        /// Gets shared parameters and binds them to a family
        /// </summary>
        /// <param name="doc">The family document where parameters will be added</param>
        /// <param name="sharedParameterFile">The Revit file containing the shared parameters</param>
        /// <param name="parameters">The parameters to add to the family</param>
        /// <param name="warnings">A collection of error messages generated while adding to the project/family</param>
        /// <param name="failedParameters">The parameters that were not set</param>
        void BindToFamily(Document doc, DefinitionFile sharedParameterFile,
            IEnumerable<ParameterSetting> parameters, out List<string> warnings, out List<ParameterSetting> failedParameters);

        /// <summary>
        /// Gets shared parameter data and binds it to projects of categories in proper groups
        /// </summary>
        /// <param name="doc">The document where the parameters will be added</param>
        /// <param name="sharedParameterFile">The Revit file containing the shared parameters</param>
        /// <param name="parameters">The parameters to add</param>
        /// <param name="categories">The categories these parameters should exist within</param>
        void BindToProjectWithUnifiedCategories(Document doc, DefinitionFile sharedParameterFile,
            IEnumerable<ParameterSetting> parameters, CategorySet categories);

        /// <summary>
        /// Gets shared parameter data and binds it to projects of categories with categories defined by settings
        /// </summary>
        /// <param name="doc">The document where the parameters will be added</param>
        /// <param name="sharedParameterFile">The Revit file containing the shared parameters</param>
        /// <param name="parameters">The parameters to add</param>
        /// <param name="warnings">A collection of error messages generated while adding to the project/family</param>
        /// <param name="failedParameters">The parameters that were not set</param>
        void BindToProject(Document doc, DefinitionFile sharedParameterFile,
            IEnumerable<ParameterSetting> parameters, out List<string> warnings, out List<ParameterSetting> failedParameters);

        /// <summary>
        /// True when the family already has a parameter with this shared parameter's GUID.
        /// </summary>
        bool FamilyHasBoundParameter(Document doc, SharedParameterData parameter);
        /// <summary>
        /// True only when the parameter is bound and none of the given categories are in its
        /// binding.
        /// </summary>
        bool ProjectHasBoundParameter(Document doc, Definition parameter, CategorySet categories);
    }
}
