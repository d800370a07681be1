/*
 * Adds shared parameter definitions from a Revit shared parameter file to a family document or a
 * project document, matching each setting to an external definition by GUID. Family binding checks
 * each setting and records problems as warnings and failed settings. Project binding groups
 * settings by their category set, resolves those categories in the document and passes each group
 * to one internal routine that creates or extends an element binding. Both paths ask the parameter
 * group service whether the setting's Revit group exists in the configured Revit version, and get
 * its ForgeTypeId string from it. After every project bind, the vary-across-groups flag is set
 * from the setting.
 */
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DALTATRO.Common.RevitAPI.Services.Implementation
{
    /// <summary>
    /// Keeps no per-call state; the Revit version and group service given to the constructor decide
    /// which parameter groups are accepted and which ForgeTypeId each one maps to.
    /// </summary>
    public class SharedParameterBindingService : ISharedParameterBindingService
    {
        /// <param name="revitVersion">The revit version corresponding to the revit build</param>
        public SharedParameterBindingService(int revitVersion, IRevitParameterGroupService parameterGroupService)
        {
            // Checked against the versions the group service lists for each setting's group, e.g.
            // a group listed for 2023 and 2024 is rejected when this is 2022.
            _revitVersion = revitVersion;
            _parameterGroupService = parameterGroupService ?? throw new ArgumentNullException(nameof(parameterGroupService));
        }

        /// <inheritdoc cref="ISharedParameterBindingService.BindToFamily"/>
        public void BindToFamily(Document doc, DefinitionFile sharedParameterFile, IEnumerable<ParameterSetting> parameters, out List<string> warnings, out List<ParameterSetting> failedParameters)
        {
            // Family parameters are managed through FamilyManager, so any other document is
            // rejected before the output lists are assigned.
            if (!doc.IsFamilyDocument)
            {
                throw new InvalidOperationException("Document must be a family document");
            }

            warnings = new List<string>();
            failedParameters = new List<ParameterSetting>();

            foreach (var parameterData in parameters)
            {
                // Scans every group of the shared parameter file for the definition whose GUID
                // equals the setting's id; the first match wins.
                var def = sharedParameterFile.Groups.SelectMany(x => x.Definitions).Cast<ExternalDefinition>()
                    .FirstOrDefault(x => x.GUID == parameterData.Parameter.Id);

                // A setting that fails any check goes into failedParameters and is skipped, so one
                // bad setting does not stop the rest.
                if (def == null)
                {
                    warnings.Add($"Parameter with id {parameterData.Parameter.Id} was not found");
                    failedParameters.Add(parameterData);
                    continue;
                }

                if (parameterData.RevitParameterGroup == null)
                {
                    warnings.Add("Could not bind parameter without revit group set");
                    failedParameters.Add(parameterData);
                    continue;
                }

                // The group must be listed for the constructor's Revit version; otherwise the
                // localized warning names the group, the version and the parameter.
                var supported = _parameterGroupService
                    .GetRevitVersionsSupported(parameterData.RevitParameterGroup.Id)
                    .Contains(_revitVersion);

                if (!supported)
                {
                    warnings.Add(string.Format(CommonResources.Warning_ParameterGroupNotSupported, parameterData.RevitParameterGroup.DisplayName, _revitVersion, parameterData.Name));
                    failedParameters.Add(parameterData);
                    continue;
                }

                // Existing family parameters are matched by name, so a name clash is caught before
                // AddParameter is called.
                var existingParameter = doc.FamilyManager.Parameters.Cast<FamilyParameter>().FirstOrDefault(x => x.Definition.Name == def.Name);

                if (existingParameter != null)
                {
                    // A same-named parameter that is already this shared parameter (shared, same
                    // GUID) is skipped without a warning; a non-shared one or one with another
                    // GUID gets a warning. Both cases count as failed.
                    if (!existingParameter.IsShared || existingParameter.GUID != def.GUID)
                    {
                        warnings.Add(string.Format(CommonResources.Warning_ParameterExistsInFamily, def.Name));
                    }
                    failedParameters.Add(parameterData);
                    continue;
                }

                // Maps the setting's group id to the ForgeTypeId string for this Revit version,
                // then adds the shared definition as an instance or type parameter according to
                // the setting. Revit requires an open transaction for this change.
                var forgeParameterGroup = new ForgeTypeId(_parameterGroupService.GetRevitValue(parameterData.RevitParameterGroup.Id, _revitVersion));
                doc.FamilyManager.AddParameter(def, forgeParameterGroup, parameterData.Instance);
            }
        }

        /// <inheritdoc cref="ISharedParameterBindingService.BindToProjectWithUnifiedCategories"/>
        public void BindToProjectWithUnifiedCategories(Document doc, DefinitionFile sharedParameterFile, IEnumerable<ParameterSetting> parameters, CategorySet categories)
        {
            if (doc.IsFamilyDocument)
            {
                throw new InvalidOperationException("Document can not be a family document");
            }

            // Every parameter gets the caller's category set. The internal warnings and failed
            // settings are discarded, and a missing definition or group surfaces as an exception
            // from the internal routine.
            BindToProjectInternal(doc, sharedParameterFile, parameters, categories, out _, out _);
        }

        /// <inheritdoc cref="ISharedParameterBindingService.BindToProject"/>
        public void BindToProject(Document doc, DefinitionFile sharedParameterFile, IEnumerable<ParameterSetting> parameters, out List<string> warnings, out List<ParameterSetting> failedParameters)
        {
            if (doc.IsFamilyDocument)
            {
                throw new InvalidOperationException("Document can not be a family document");
            }

            warnings = new List<string>();
            failedParameters = new List<ParameterSetting>();

            // The key is the setting's category ids, sorted and then joined, so settings listing
            // the same categories in any order share one group; e.g. ids 2, 1 and ids 1, 2 both
            // sort to 1, 2 and get the key "12".
            var parameterGroups = parameters.GroupBy(x => string.Join(string.Empty, x.Categories.OrderBy(y => y.Id).Select(y => y.Id)));

            foreach (var parameterGroup in parameterGroups)
            {
                var catSet = new CategorySet();
                var missingCategories = new List<string>();

                // All settings in a group have the same categories, so the first setting's list
                // stands for the whole group.
                foreach (var bicData in parameterGroup.First().Categories)
                {
                    var builtInCategory = bicData.Id.GetBuiltInCategoryObject();

                    // A category is kept only when it is a valid built-in category, exists in this
                    // document, is visible in the UI and allows bound parameters; any other
                    // category is reported by its localized display name.
                    if (Category.IsBuiltInCategoryValid(builtInCategory))
                    {
                        var category = doc.Settings.Categories.get_Item(builtInCategory);
                        if (category != null && category.IsVisibleInUI && category.AllowsBoundParameters)
                        {
                            catSet.Insert(category);
                            continue;
                        }
                    }

                    missingCategories.Add(bicData.LocalizedDisplayName);
                }

                // A group with missing categories is still bound, to the categories that did
                // resolve; the warning lists the missing categories and the names of all settings
                // in the group.
                if (missingCategories.Any())
                {
                    warnings.Add(string.Format(CommonResources.Warning_MissingCategories,
                        string.Join(", ", missingCategories),
                        string.Join(", ", parameterGroup.Select(x => x.Name))));
                }

                // Sadly categories too are shared and there is no way to remove categories
                BindToProjectInternal(doc, sharedParameterFile, parameterGroup, catSet, out var groupWarnings, out var groupFailedParameters);
                // Group results are appended, so the caller sees warnings and failures from every
                // group.
                if (groupWarnings.Any())
                {
                    warnings.AddRange(groupWarnings);
                }
                if (groupFailedParameters.Any())
                {
                    failedParameters.AddRange(groupFailedParameters);
                }
            }
        }

        public bool FamilyHasBoundParameter(Document doc, SharedParameterData parameter)
        {
            // Looks the parameter up in the family manager by its Id; any non-null result counts
            // as bound.
            return doc.FamilyManager.get_Parameter(parameter.Id) != null;
        }

        public bool ProjectHasBoundParameter(Document doc, Definition parameter, CategorySet categories)
        {
            if (doc.ParameterBindings.get_Item(parameter) is ElementBinding binding)
            {
                // True when every given category is in the existing binding. An empty set also
                // returns true.
                return categories.Cast<Category>().All(x => binding.Categories.Contains(x));
            }

            // No binding, or a binding that is not an element binding, counts as not bound.
            return false;
        }

        /// <summary>
        /// Binds shared parameters to the project
        /// </summary>
        /// <param name="doc">The document where the parameters will be added</param>
        /// <param name="sharedParameterFile">The Revit file containing the shared parameters</param>
        /// <param name="parameters">The parameters to add</param>
        /// <param name="categories">The categories where parameters should be allowed</param>
        /// <param name="warnings">A collection of error messages generated while adding to the project</param>
        /// <param name="failedParameters">The parameters that were not set</param>
        private void BindToProjectInternal(Document doc, DefinitionFile sharedParameterFile, IEnumerable<ParameterSetting> parameters, CategorySet categories, out List<string> warnings, out List<ParameterSetting> failedParameters)
        {
            warnings = new List<string>();
            failedParameters = new List<ParameterSetting>();

            foreach (var parameter in parameters)
            {
                // Same GUID lookup as in BindToFamily.
                var def = sharedParameterFile.Groups.SelectMany(x => x.Definitions).Cast<ExternalDefinition>()
                    .FirstOrDefault(x => x.GUID == parameter.Parameter.Id);

                // Unlike BindToFamily, a missing definition or a missing group throws here instead
                // of becoming a warning, which stops the remaining settings; bindings inserted for
                // earlier settings are not undone by this method.
                if (def == null)
                {
                    throw new InvalidDataException($"Parameter with id {parameter.Parameter.Id} was not found");
                }

                if (parameter.RevitParameterGroup == null)
                {
                    throw new InvalidOperationException("Could not bind parameter without revit group set");
                }

                // With no element binding yet, the definition is inserted fresh; otherwise the
                // existing binding is checked and extended.
                if (doc.ParameterBindings.get_Item(def) is not ElementBinding binding)
                {
                    //? Either instance or type binding
                    ElementBinding bindingData;
                    // Instance or type binding follows the setting; either one receives the whole
                    // category set resolved by the caller.
                    if (!parameter.Instance)
                    {
                        bindingData = doc.Application.Create.NewTypeBinding(categories);
                    }
                    else
                    {
                        bindingData = doc.Application.Create.NewInstanceBinding(categories);
                    }

                    // Checked after the binding object is built; an unsupported group skips
                    // Insert, so the definition stays unbound and the setting is reported as
                    // failed.
                    var supported = _parameterGroupService
                        .GetRevitVersionsSupported(parameter.RevitParameterGroup.Id)
                        .Contains(_revitVersion);

                    if (!supported)
                    {
                        warnings.Add(string.Format(CommonResources.Warning_ParameterGroupNotSupported, parameter.RevitParameterGroup.DisplayName, _revitVersion, parameter.Name));
                        failedParameters.Add(parameter);
                        continue;
                    }

                    var forgeParameterGroup = new ForgeTypeId(_parameterGroupService.GetRevitValue(parameter.RevitParameterGroup.Id, _revitVersion));
                    // Insert places the definition under the mapped group.
                    doc.ParameterBindings.Insert(def, bindingData, forgeParameterGroup);
                    // Runs after Insert because SetVaryByGroup looks the parameter up in the
                    // document and throws if it is absent; AlignGroups true means values may not
                    // vary between groups.
                    SetVaryByGroup(doc, def.GUID, !parameter.AlignGroups);
                }
                else
                {
                    //? We need to verify they match
                    if (parameter.Instance && binding is not InstanceBinding)
                    {
                        throw new InvalidOperationException($"Could not change parameter {parameter.Name} from type to instance");
                    }
                    else if (!parameter.Instance && binding is not TypeBinding)
                    {
                        throw new InvalidOperationException($"Could not change parameter {parameter.Name} from instance to type");
                    }

                    //? As the categories in question are of the same type the parameter can not be "half" in those category
                    //? Half here meaning - have the parameter set on the Walls but not Floors if they both have the same kind of "Structure" parameter group.
                    //? So just add the categories missing to the binding
                    foreach (var category in categories.Cast<Category>().Where(x => !binding.Categories.Contains(x)))
                    {
                        // Categories are only ever added, e.g. a binding on Walls asked for Walls
                        // and Floors gains only Floors.
                        binding.Categories.Insert(category);
                    }

                    // ReInsert applies the enlarged category set; a false result throws.
                    if (!doc.ParameterBindings.ReInsert(def, binding))
                    {
                        throw new InvalidOperationException($"Failed to update categories for parameter {parameter.Name}");
                    }
                    SetVaryByGroup(doc, def.GUID, !parameter.AlignGroups);
                }
            }
        }

        /// <summary>
        /// Sets the group variation allowed state of an already bound shared parameter
        /// </summary>
        /// <param name="doc">The Revit document</param>
        /// <param name="parameterId">The id of the shared parameter</param>
        /// <param name="allowVaryBetweenGroups">True if we allow values to be different between groups, false if we are not</param>
        private void SetVaryByGroup(Document doc, Guid parameterId, bool allowVaryBetweenGroups)
        {
            // Finds the document's shared parameter element by GUID; a missing element throws, so
            // the parameter must be bound first.
            var element = SharedParameterElement.Lookup(doc, parameterId);
            if (element == null)
            {
                throw new ArgumentNullException("spElement");
            }

            var elementDefinition = element.GetDefinition();
            // The flag is written only when it differs from the wanted state.
            if (elementDefinition.VariesAcrossGroups != allowVaryBetweenGroups)
            {
                elementDefinition.SetAllowVaryBetweenGroups(doc, allowVaryBetweenGroups);
            }
        }

        private readonly IRevitParameterGroupService _parameterGroupService;
        private readonly int _revitVersion;
    }
}
