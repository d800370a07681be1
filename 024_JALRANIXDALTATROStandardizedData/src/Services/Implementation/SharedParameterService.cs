/*
 * Builds shared parameter definitions in a temporary file, works out which of them a Revit
 * document still lacks, and binds those to the document. The DefinitionFile from
 * CreateTempSharedParametersFile fits the input of GetParametersRequiredToAdd, whose
 * SystemFunctions-keyed result fits the input of BindSharedParameters. Family documents get family
 * parameters, while project documents get category bindings chosen by SystemFunctions. Unsupported
 * data types and failed bindings are gathered into out lists instead of being thrown.
 */
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using Autodesk.Revit.ApplicationServices;
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;
using System.IO;
using JALRANIX.DALTATRO.StandardizedData.Revit.API;
using Autodesk.Revit.DB;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services.Implementation
{
    /// <summary>
    /// Creates, finds and binds shared parameters in a Revit document
    /// </summary>
    public class SharedParameterService : ISharedParameterService
    {
        /// <summary>
        /// Supplies the categories for project bindings that fall through to the default branch of
        /// the SystemFunctions switch.
        /// </summary>
        private readonly ICategorySetService _categorySetService;

        public SharedParameterService(ICategorySetService categorySetService)
        {
            _categorySetService = categorySetService ?? throw new ArgumentNullException(nameof(categorySetService));
        }

        /// <inheritdoc/>
        public DefinitionFile CreateTempSharedParametersFile(IEnumerable<SharedParameterGroupData> parameterGroups, Application revitApp)
        {
            // GetTempFileName creates an empty file and returns its path; nothing here resets the
            // application's shared parameters path afterwards, so it keeps pointing at this file.
            string tempPath = Path.GetTempFileName();
            revitApp.SharedParametersFilename = tempPath;

            // Opens the file just assigned above, so groups and definitions created below are
            // written into the temporary file.
            var defFile = revitApp.OpenSharedParameterFile();
            // Groups are created in ascending ID order, not in the order the caller passed them.
            foreach (var parameterGroup in parameterGroups.OrderBy(x => x.ID))
            {
                var definitionGroup = defFile.Groups.Create(parameterGroup.Name);

                foreach (var parameter in parameterGroup.Parameters)
                {
                    // A data type the utility recognises is mapped to its Forge type ID; any other
                    // value is used directly as the type ID string.
                    var groupParameter = CommonUtility.IsValidParameterType(parameter.DataType)
                        ? new ForgeTypeId(CommonUtility.GetMappedForgeType(parameter.DataType))
                        : new ForgeTypeId(parameter.DataType);

                    // The parameter ID becomes the shared parameter GUID, which is how Revit
                    // identifies the same shared parameter across files and documents.
                    var options = new ExternalDefinitionCreationOptions(parameter.Name, groupParameter)
                    {
                        GUID = parameter.ID,
                        UserModifiable = parameter.UserModifiable,
                        Visible = parameter.Visible
                    };

                    // Description is assigned only when there is text, so null or empty
                    // descriptions leave the option at its default.
                    if (!string.IsNullOrEmpty(parameter.Description))
                        options.Description = parameter.Description;

                    // The returned definition is discarded; it stays reachable through defFile's
                    // groups.
                    _ = definitionGroup.Definitions.Create(options);
                }
            }

            return defFile;
        }

        /// <inheritdoc/>
        /// <exception cref="InvalidOperationException"></exception>
        public void BindSharedParameters(Document doc, Dictionary<SystemFunctions, List<ExternalDefinition>> bindings, IEnumerable<string> forceInstance, out List<string> bindFailures, out List<string> unsupportedTypes)
        {
            // Both lists are created before any work, so callers get empty lists rather than null
            // when everything binds.
            bindFailures = new List<string>();
            unsupportedTypes = new List<string>();

            // All bindings share one transaction; a single failing parameter is recorded and
            // skipped and does not roll back the others.
            using (Transaction transaction = new Transaction(doc, CMResources.TransactionName_AddParameters))
            {
                // If the transaction cannot start, nothing is bound and an
                // InvalidOperationException is thrown, with the specific add-parameters message as
                // its inner exception.
                if (transaction.Start() != TransactionStatus.Started)
                {
                    throw new InvalidOperationException(CMResources.Warning_TransactionFailedMainText, new Exception(CMResources.Warning_TransactionFailed_AddParameters));
                }

                // These names always get an instance binding in the default branch.
                var forceInstance1 = new List<string>()
                {
                    //System
                    "Classification.System.Systems",
                    "Classification.System.WorkResults",
                    "Classification.System.Products"
                };

                // The caller's names are copied into a list once, so repeated Contains calls don't
                // re-enumerate the sequence.
                var forceInstance2 = forceInstance.ToList();

                // In a family the SystemFunctions keys are ignored and all definitions are
                // flattened into one sequence.
                if (doc.IsFamilyDocument)
                {
                    foreach (ExternalDefinition def in bindings.SelectMany(x => x.Value))
                    {
                        //Skip parameters whose data type is not supported.
                        if (!IsParameterTypeSupported(def, ref unsupportedTypes))
                            continue;

                        try
                        {
                            // Only the caller's forceInstance names become instance parameters
                            // here; the built-in three-name list is not consulted in families.
                            doc.FamilyManager.AddParameter(def, GroupTypeId.Data, forceInstance2.Contains(def.Name));
                        }
                        catch
                        {
                            // Any exception from AddParameter is swallowed and only the definition
                            // name is kept for logging.
                            bindFailures.Add(def.Name);
                        }
                    }
                    // Commits and returns early so the project-binding code below never runs for a
                    // family.
                    transaction.Commit();
                    return;
                }
                //Project
                CategorySet projectCategories = new CategorySet();
                // Bindings for SpaceFunktionalSystem attach only to the Project Information
                // category.
                projectCategories.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_ProjectInformation));

                // Rooms, MEP spaces, HVAC zones and areas are the categories used for SpaceSystem
                // bindings.
                CategorySet categoriesForInstanceBound = new CategorySet();
                categoriesForInstanceBound.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_Rooms));
                categoriesForInstanceBound.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_MEPSpaces));
                categoriesForInstanceBound.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_HVAC_Zones));
                categoriesForInstanceBound.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_Areas));

                foreach (KeyValuePair<SystemFunctions, List<ExternalDefinition>> bindinginfo in bindings)
                {
                    SystemFunctions systemFunctions = bindinginfo.Key;
                    // Sorts by the name with "Number" and "Description" removed, then puts names
                    // containing "Number" first; for example "CodeDescription" and "CodeNumber"
                    // share the key "Code", so "CodeNumber" is inserted before "CodeDescription".
                    foreach (ExternalDefinition definition in bindinginfo.Value.OrderBy(p => p.Name.Replace("Number", string.Empty).Replace("Description", string.Empty)).ThenBy(p => p.Name.Contains("Number") ? 0 : 1))
                    {
                        //Skip parameters whose data type is not supported.
                        if (!IsParameterTypeSupported(definition, ref unsupportedTypes))
                            continue;

                        Binding classificationCodeBinding;


                        switch (systemFunctions)
                        {
                            case SystemFunctions.SpaceFunktionalSystem:
                                // Always an instance binding, regardless of the forceInstance
                                // lists.
                                classificationCodeBinding = doc.Application.Create.NewInstanceBinding(projectCategories);
                                break;

                            //Can be bound instance only.
                            case SystemFunctions.SpaceSystem:
                                classificationCodeBinding = doc.Application.Create.NewInstanceBinding(categoriesForInstanceBound);
                                break;

                            default:
                                // forceInstance1 is checked before forceInstance2; both give an
                                // instance binding.
                                if (forceInstance1.Contains(definition.Name))
                                {
                                    // The built-in list and the caller's list give the same
                                    // instance binding; the order of the two checks only decides
                                    // which branch matches a name present in both.
                                    classificationCodeBinding = doc.Application.Create.NewInstanceBinding(_categorySetService.BindingCategories);
                                }
                                else if (forceInstance2.Contains(definition.Name))
                                {
                                    classificationCodeBinding = doc.Application.Create.NewInstanceBinding(_categorySetService.BindingCategories);
                                }
                                else
                                {
                                    //Signal as a type parameter.
                                    classificationCodeBinding = doc.Application.Create.NewTypeBinding(_categorySetService.BindingCategories);
                                }
                                break;
                        }

                        try
                        {
                            // An exception from Insert is caught and recorded; the remaining
                            // definitions are still processed.
                            doc.ParameterBindings.Insert(definition, classificationCodeBinding, GroupTypeId.Data);
                        }
                        catch
                        {
                            bindFailures.Add(definition.Name);
                        }
                    }
                }
                // Reached only for project documents, committing all successful bindings together.
                transaction.Commit();
            }
        }

        /// <inheritdoc />
        public Dictionary<SystemFunctions, List<ExternalDefinition>> GetParametersRequiredToAdd(Document doc, DefinitionFile definitionFile, Dictionary<SystemFunctions, List<string>> requiredParameters)
        {
            // A file definition is kept when its name appears in any required list and the
            // document has no parameter for it yet, checked through FamilyManager in families and
            // ParameterBindings in projects.
            Dictionary<SystemFunctions, List<ExternalDefinition>> retDic = new Dictionary<SystemFunctions, List<ExternalDefinition>>();

            //Get the definitions in the file that are required by the standard and are not yet present in the document.
            List<ExternalDefinition> definitionsToAdd = definitionFile.Groups
                .SelectMany(x => x.Definitions)
                .Where(x => requiredParameters.Any(y => y.Value.Contains(x.Name)))
                .Cast<ExternalDefinition>()
                .Where(x => doc.IsFamilyDocument
                    ? doc.FamilyManager.get_Parameter(x) == null
                    : doc.ParameterBindings.get_Item(x) == null)
                .ToList();

            //If no definitions need to be added, then return empty dictionary.
            if (!definitionsToAdd.Any())
                return retDic;

            //Group the definitions to add in SystemFunctions groupings
            foreach (ExternalDefinition def in definitionsToAdd)
            {
                // Takes the first SystemFunctions entry whose list contains the name, so a name
                // listed under several functions is grouped only under the first in dictionary
                // order; the earlier filter guarantees at least one match.
                var systemFunction = requiredParameters.FirstOrDefault(x => x.Value.Contains(def.Name));

                //Add it based on the groups from the nomenclature, already populated in the requiredParameters
                if (retDic.ContainsKey(systemFunction.Key))
                    retDic[systemFunction.Key].Add(def);
                else
                    retDic.Add(systemFunction.Key, new List<ExternalDefinition>() { def });
            }

            // Keys appear only for functions with at least one missing definition; an empty
            // dictionary means nothing needs adding.
            return retDic;
        }

        /// <summary>
        /// Checks if the data type of the specified parameter is supported. If not, adds it to the list of unsupported types.
        /// </summary>
        /// <param name="def">The parameter definition.</param>
        /// <param name="unsupportedTypes">The list to fill with unsupported parameters.</param>
        /// <returns>'true' if supported; otherwise 'false'.</returns>
        private bool IsParameterTypeSupported(Definition def, ref List<string> unsupportedTypes)
        {
            // Support is decided by membership of the definition's data type in SharedRevit's
            // SupportedParameterTypes collection.
            if (!SharedRevit.SupportedParameterTypes.Contains(def.GetDataType()))
            {
                // The entry has the form "Name (dataType)", pairing the parameter name with its
                // ForgeTypeId for logging.
                unsupportedTypes.Add($"{def.Name} ({(def.GetDataType())})");
                return false;
            }

            return true;
        }
    }
}
