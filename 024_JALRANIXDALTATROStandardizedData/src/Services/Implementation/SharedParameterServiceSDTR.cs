/*
 * Builds a temporary shared parameter file from parameter group data, finds which of the required
 * definitions are not yet in a document, and adds them in a single transaction. The usual order is
 * CreateTempSharedParametersFile (or any open DefinitionFile), then GetParametersRequiredToAdd,
 * then BindSharedParameters with its result. CreateTempSharedParametersFile changes the Revit
 * application's shared parameter file setting, so the caller has to restore it afterwards. Family
 * documents get family parameters, while project documents get category bindings chosen by system
 * function. Parameter data is matched to definitions by GUID, and stored type and group ids are
 * translated through the injected services for the given Revit version.
 */
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services.Implementation
{
    /// <summary>
    /// Service to handle project parameters.
    /// </summary>
    public class SharedParameterServiceSDTR : ISharedParameterServiceSDTR
    {
        #region Private fields

        private readonly ICategorySetService _categorySetService;
        private readonly Common.API.Services.IRevitParameterGroupService _parameterGroupService;
        private readonly Common.API.Services.IRevitParameterTypeService _parameterTypeService;
        /// <summary>
        /// Passed to the type and group services so that stored ids are translated to the values
        /// this Revit version uses.
        /// </summary>
        private readonly int _revitVersion;

        #endregion

        #region Constructor
        public SharedParameterServiceSDTR(ICategorySetService categorySetService, Common.API.Services.IRevitParameterGroupService parameterGroupService, int revitVersion, Common.API.Services.IRevitParameterTypeService parameterTypeService)
        {
            _categorySetService = categorySetService ?? throw new ArgumentNullException(nameof(categorySetService));
            _parameterGroupService = parameterGroupService ?? throw new ArgumentNullException(nameof(parameterGroupService));
            _revitVersion = revitVersion;
            _parameterTypeService = parameterTypeService ?? throw new ArgumentNullException(nameof(parameterTypeService));
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates a temporary shared parameter file filled with the given parameter groups.
        /// </summary>
        /// <returns>Shared parameter file.</returns>
        public DefinitionFile CreateTempSharedParametersFile(IEnumerable<SharedParameterGroupDataTextFile> parameterGroups, Autodesk.Revit.ApplicationServices.Application revitApp)
        {
            // GetTempFileName creates an empty file with a unique name, which Revit then opens as
            // a blank shared parameter file.
            var tempFile = Path.GetTempFileName();
            // This switches the application-wide shared parameter file, and the method does not
            // restore it.
            revitApp.SharedParametersFilename = tempFile;

            var df = revitApp.OpenSharedParameterFile();

            // Groups are created in ascending ID order, so the file layout does not depend on the
            // input order.
            foreach (var group in parameterGroups.OrderBy(x => x.ID))
            {
                var tmpGroup = df.Groups.Create(group.Name);
                foreach (var parameter in group.Parameters)
                {
                    // Attempt to convert Revit ID to parameter data type that is being used in this version.
                    var actualTypeId = _parameterTypeService.GetRevitValue(parameter.DataType, _revitVersion);
                    // If the type service has no mapping for this version, the stored data type
                    // string is used unchanged.
                    if (string.IsNullOrWhiteSpace(actualTypeId))
                    {
                        actualTypeId = parameter.DataType;
                    }

                    // If both the mapping and the stored type are blank, an empty ForgeTypeId is
                    // used rather than passing a blank string to the constructor.
                    var dataType = string.IsNullOrWhiteSpace(actualTypeId) ? new ForgeTypeId() : new ForgeTypeId(actualTypeId);
                    // The definition keeps parameter.ID as its GUID, and BindSharedParameters
                    // relies on this to find the matching parameter data through x.ID == def.GUID.
                    var definition = new ExternalDefinitionCreationOptions(parameter.Name, dataType)
                    {
                        GUID = parameter.ID,
                        UserModifiable = parameter.UserModifiable,
                        Visible = parameter.Visible
                    };

                    // A description is set only when one is given, so empty descriptions are never
                    // written.
                    if (!string.IsNullOrEmpty(parameter.Description))
                    {
                        definition.Description = parameter.Description;
                    }

                    tmpGroup.Definitions.Create(definition);
                }
            }

            return df;
        }

        /// <summary>
        /// Binds shared parameters to a document.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="bindings">Parameters to bind.</param>
        /// <param name="parameters">Parameter data.</param>
        /// <param name="bindFailures">Failed bindings.</param>
        /// <param name="unsupportedTypes">Unsupported types.</param>
        public void BindSharedParameters(Document doc, Dictionary<SystemFunctions, List<ExternalDefinition>> bindings, IEnumerable<SharedParameterDataTextFile> parameters, out List<string> bindFailures, out List<string> unsupportedTypes)
        {
            // Init.
            bindFailures = new List<string>();
            unsupportedTypes = new List<string>();

            using (var t = new Transaction(doc, CMResources.TransactionName_AddParameters))
            {
                // If the transaction cannot start, an exception is thrown before anything is
                // added.
                if (t.Start() != TransactionStatus.Started)
                {
                    throw new InvalidOperationException(CMResources.Warning_TransactionFailedMainText, new Exception(CMResources.Warning_TransactionFailed_AddParameters));
                }

                // Classification system parameters that get no general category binding.
                var systemsParameterNames = new List<string> { "Classification.System.Systems", "Classification.System.WorkResults", "Classification.System.Products" };
                // In the project branch, these three names get a null binding under non-Facility
                // and non-Space system functions instead of a general category binding.
                bool IsSystemsParameter(ExternalDefinition def) => systemsParameterNames.Contains(def.Name);

                // The list is materialized once because it is searched again for each definition.
                var parameterList = parameters.ToList();

                // In family documents the system function key is ignored and every definition goes
                // through FamilyManager. The method commits and returns here, so the category sets
                // below are never built.
                if (doc.IsFamilyDocument)
                {
                    foreach (var def in bindings.SelectMany(x => x.Value))
                    {
                        if (!IsParameterTypeSupported(def, ref unsupportedTypes))
                            continue;

                        // When no parameter data has this GUID, the parameter goes under the Data
                        // group as a type parameter (Instance defaults to false).
                        var param = parameterList.FirstOrDefault(x => x.ID == def.GUID);
                        try
                        {
                            var groupId = GroupTypeId.Data;
                            if (param?.GroupUnder != null)
                            {
                                // The group id is first mapped to its latest id and then to this
                                // version's value. A missing value throws, which is caught below,
                                // so the name ends up in bindFailures.
                                groupId = new ForgeTypeId(_parameterGroupService.GetRevitValue(_parameterGroupService.GetLatestId(param.GroupUnder.Id), _revitVersion) ?? throw new InvalidOperationException($"Grouping value {param.GroupUnder.Id} was not found"));
                            }

                            doc.FamilyManager.AddParameter(def, groupId, param?.Instance ?? false);
                        }
                        catch
                        {
                            // A failure is recorded by name and the loop moves on. Definitions
                            // that were added successfully are still committed.
                            bindFailures.Add(def.Name);
                        }
                    }

                    t.Commit();
                    return;
                }

                // Categories for systems and spaces.
                var systemsCategories = new CategorySet();
                // Facility parameters are bound as instance parameters on Project Information
                // only.
                systemsCategories.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_ProjectInformation));

                var spaceCategories = new CategorySet();
                // Space parameters are bound as instance parameters on Rooms, MEP Spaces, HVAC
                // Zones and Areas.
                spaceCategories.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_Rooms));
                spaceCategories.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_MEPSpaces));
                spaceCategories.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_HVAC_Zones));
                spaceCategories.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_Areas));

                foreach (var kvp in bindings)
                {
                    var systemFunction = kvp.Key;
                    // Sorting on the name with "Number" and "Description" removed keeps paired
                    // parameters next to each other, and the second key puts the Number one first.
                    // For example, "Code.Number" and "Code.Description" both sort as "Code.", and
                    // then Number (0) comes before Description (1).
                    foreach (var def in kvp.Value.OrderBy(p => p.Name.Replace("Number", string.Empty).Replace("Description", string.Empty)).ThenBy(p => p.Name.Contains("Number") ? 0 : 1))
                    {
                        if (!IsParameterTypeSupported(def, ref unsupportedTypes))
                            continue;

                        var param = parameterList.FirstOrDefault(x => x.ID == def.GUID);

                        Binding parameterBinding;
                        switch (systemFunction)
                        {
                            case SystemFunctions.Facility:
                                parameterBinding = doc.Application.Create.NewInstanceBinding(systemsCategories);
                                break;
                            case SystemFunctions.Space:
                                parameterBinding = doc.Application.Create.NewInstanceBinding(spaceCategories);
                                break;
                            default:
                                if (IsSystemsParameter(def))
                                {
                                    parameterBinding = null;
                                    break;
                                }

                                // The parameter is bound as an instance parameter only when its
                                // data says Instance is true. A missing entry or a false value
                                // gives a type binding on the service's binding categories.
                                parameterBinding = param?.Instance == true
                                    ? doc.Application.Create.NewInstanceBinding(_categorySetService.BindingCategories)
                                    : doc.Application.Create.NewTypeBinding(_categorySetService.BindingCategories);

                                break;
                        }

                        try
                        {
                            var groupId = GroupTypeId.Data;
                            if (param?.GroupUnder != null)
                            {
                                // This applies the same two-step group translation as the family
                                // branch, but without a null check before building the
                                // ForgeTypeId.
                                groupId = new ForgeTypeId(_parameterGroupService.GetRevitValue(_parameterGroupService.GetLatestId(param.GroupUnder.Id), _revitVersion));
                            }

                            // An exception from Insert for any definition is caught, and its name
                            // is added to bindFailures.
                            doc.ParameterBindings.Insert(def, parameterBinding, groupId);
                        }
                        catch
                        {
                            bindFailures.Add(def.Name);
                        }
                    }
                }

                // The commit happens once, after all systems are processed, so successful bindings
                // are kept even when others failed.
                t.Commit();
            }
        }

        /// <summary>
        /// Gets parameters from shared parameter file that are required by systems and have not been added yet.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="definitionFile">Shared parameter file.</param>
        /// <param name="requiredParameters">Required parameters.</param>
        /// <returns>Required parameters per system.</returns>
        public Dictionary<SystemFunctions, List<ExternalDefinition>> GetParametersRequiredToAdd(Document doc, DefinitionFile definitionFile, Dictionary<SystemFunctions, List<string>> requiredParameters)
        {
            var bindings = new Dictionary<SystemFunctions, List<ExternalDefinition>>();

            // Only definitions whose name appears in at least one system's list are kept. The cast
            // assumes the shared parameter file yields ExternalDefinition instances.
            var allParameters = definitionFile.Groups
                .SelectMany(x => x.Definitions)
                .Where(x => requiredParameters.Any(y => y.Value.Contains(x.Name)))
                .Cast<ExternalDefinition>();

            // Remove existing parameters.
            var missingParameters = allParameters.Where(x => doc.IsFamilyDocument ? doc.FamilyManager.get_Parameter(x) == null : doc.ParameterBindings[x] == null).ToList();
            // The result is an empty dictionary, not null, so callers can call Any() on it
            // directly.
            if (!missingParameters.Any())
                return bindings;

            foreach (var param in missingParameters)
            {
                // A name listed under several systems is assigned to the first matching dictionary
                // entry. For example, if both Facility and Space list "Name", the result depends
                // on which key was added first.
                var bindingType = requiredParameters.FirstOrDefault(y => y.Value.Contains(param.Name));
                if (bindings.ContainsKey(bindingType.Key))
                {
                    bindings[bindingType.Key].Add(param);
                }
                else
                {
                    bindings.Add(bindingType.Key, new List<ExternalDefinition> { param });
                }
            }

            return bindings;
        }

        private bool IsParameterTypeSupported(Definition def, ref List<string> unsupportedTypes)
        {
            // Unsupported types are reported as "Name (type id)" and skipped by both binding
            // branches. Each skipped definition adds one entry, so a name can appear more than
            // once if it is listed under several systems.
            if (!SharedRevit.SupportedParameterTypes.Contains(def.GetDataType()))
            {
                unsupportedTypes.Add($"{def.Name} ({def.GetDataType()})");
                return false;
            }
            return true;
        }
        #endregion
    }
}
