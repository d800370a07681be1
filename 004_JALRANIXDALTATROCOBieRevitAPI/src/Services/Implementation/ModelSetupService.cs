/*
 * Prepares a Revit document for COBie export by binding shared parameters, widening existing
 * parameter bindings, writing unit labels into project information and copying missing schedules
 * from a bundled resource model. SetupModel is the public entry point and runs these steps in a
 * fixed order, and each step that edits the model opens its own transaction. Every step reads the
 * ParameterMap and SettingManager that the document repository supplies. Hard failures surface as
 * exceptions, while category bindings that could not be updated and unit parameters that were not
 * found are collected as warning strings for the caller.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.COBie.API.Localization;
using JALRANIX.DALTATRO.COBie.API.Services;
using DALTATRO.Common.RevitAPI;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Category = Autodesk.Revit.DB.Category;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation
{
    /// <summary>
    /// Holds no state besides the ProgressChanged event, so a single instance can set up several
    /// documents one after another.
    /// </summary>
    public class ModelSetupService : IModelSetupService
    {
        /// <summary>
        /// Raised twice by SetupModel, with 33 before the unit parameters are written and with 66
        /// before schedules are imported. With no subscriber the null-conditional call skips it.
        /// </summary>
        public event ProgressChangedDelegate ProgressChanged;

        /// <summary>
        /// The order matters. Parameters must be bound before the binding check and the unit step
        /// can find them on elements and on project information. The schedules copied at the end
        /// reference those parameters. A binding failure in AddExtensionParameters throws and stops
        /// the whole setup, while later problems become entries in warnings.
        /// </summary>
        public void SetupModel(Document doc, out List<string> warnings)
        {
            warnings = new List<string>();

            // The repository supplies both the parameter map and the user settings. The same
            // objects are passed to every later step, so all steps agree on parameter names.
            var rep = UtilityRevit.GetDocumentRepository(doc);

            AddExtensionParameters(doc, rep.ParameterMap);

            // Runs over all mappings, custom ones included, and adds categories to bindings that
            // already exist. A false result becomes one warning listing the definition names whose
            // rebinding was rejected.
            if (!CheckCategoryBindings(doc,out var failedBindings, rep.ParameterMap))
            {
                var warn = string.Format(CobieResources.Warning_Setup_BindFails,
                 string.Join(Environment.NewLine, failedBindings))+Environment.NewLine+Environment.NewLine+ CobieResources.Warning_ParameterFailureExpandedDescription;
                warnings.Add(warn);
            }

            ProgressChanged?.Invoke(33, CobieResources.ProgressSteps_SettingUnitParameters);
            
            // Unit parameters that cannot be found are returned as warnings instead of being
            // thrown.
            SetUnitParameters(doc, rep.ParameterMap, rep.Settings, out var unitWarnings);
            if (unitWarnings.Any())
            {
                warnings.AddRange(unitWarnings);
            }

            ProgressChanged?.Invoke(66, CobieResources.ProgressSteps_ImportSchedules);

            // Names of the schedules already in the document are read before the transaction
            // opens, so that ImportSchedules copies only schedules that are not yet present.
            var scheduleNames = new FilteredElementCollector(doc).
                OfClass(typeof (ViewSchedule)).
                Select(x => x.Name).ToList();

            using (var t = new Transaction(doc, CobieResources.ProgressSteps_CreateSchedules))
            {
                t.Start();
                // Any import error is rethrown with the full inner exception text appended. Commit
                // is then skipped, so none of the copied schedules are kept.
                try
                {
                    ImportSchedules(doc, scheduleNames, rep.Settings,rep.ParameterMap);
                }
                catch (Exception e)
                {
                    throw new Exception(CobieResources.Warning_CopyScheduleFailed+":"+Environment.NewLine+e);
                }
                t.Commit();
            }
        }
        /// <summary>
        /// Works out which COBie schedules the settings call for, removes those already in the
        /// document and copies the rest from a resource model shipped beside the assembly. The
        /// caller must already have started a transaction on doc, because CopyElements changes it.
        /// </summary>
        private void ImportSchedules(Document doc, List<string> scheduleNames, SettingManager settings, ParameterMap map)
        {
            if (doc == null)
                throw new ArgumentNullException(nameof(doc));
            if (scheduleNames == null)
                throw new ArgumentNullException(nameof(scheduleNames));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));
            if (map == null)
                throw new ArgumentNullException(nameof(map));

            var neededSchedules = new List<string>();
            // Each ScheduleTypes value is checked once. ShouldScheduleImport decides from the
            // settings and the mapping whether it is wanted and returns its schedule name.
            foreach (ScheduleTypes x in Enum.GetValues(typeof(ScheduleTypes)))
            {
                if (ShouldScheduleImport(x, settings,out var scheduleName, map))
                    neededSchedules.Add(scheduleName);
            }

            // Except gives a distinct set difference. For example, if Rooms and Spaces are both
            // wanted and "COBie.Space (Rooms)" already exists, only "COBie.Space (Spaces)"
            // remains. When nothing remains, no resource file is opened at all.
            neededSchedules = neededSchedules.Except(scheduleNames).ToList();
            if (neededSchedules.Count <= 0)
            {
                return;
            }

            // The resource folder is found relative to the loaded assembly, so the Resources
            // directory has to be deployed next to it.
            var currentPath = Path.GetDirectoryName(GetType().Assembly.Location) ?? throw new InvalidOperationException("Failed to get executing directory");
            var resourceFolder = Path.Combine(currentPath, @"Resources");
            // The pattern matches the resource model name followed by any four characters,
            // searching the top folder only. The first match is used.
            var resources = Directory.GetFiles(resourceFolder,@"*COBie Extension Resource Model ????.rvt",SearchOption.TopDirectoryOnly);
            var resFile = resources.FirstOrDefault();
            if (resFile == null || !File.Exists(resFile))
            {
                throw new Exception(CobieResources.Warning_ResourceModelMissing);
            }

            // The resource model is opened as a separate document. Only view-independent
            // ViewSchedule elements whose names are still needed are taken from it.
            var sourceDoc = doc.Application.OpenDocumentFile(resFile);
            var sourceCollector = new FilteredElementCollector(sourceDoc);
            var copyPasteOptions = new CopyPasteOptions();
            // CopyOptions is installed as the handler for type names that already exist in the
            // target during the paste.
            copyPasteOptions.SetDuplicateTypeNamesHandler(new CopyOptions());

            var pasteIds = new List< ElementId>();
            var schedules =
                sourceCollector.OfClass(typeof(ViewSchedule)).WhereElementIsViewIndependent().
                    Cast<ViewSchedule>().Where(x => neededSchedules.Contains(x.Name));

            foreach (var schedule in schedules)
            {
                pasteIds.Add(schedule.Id);
            }

            // When the resource model holds none of the needed names, nothing is copied, but the
            // source document is still closed.
            if (pasteIds.Count > 0)
            {
                ElementTransformUtils.CopyElements(sourceDoc, pasteIds, doc, Transform.Identity, copyPasteOptions);
            }
            // The source is closed without saving, so the bundled file is never changed.
            sourceDoc.Close(false);
        }

        /// <summary>
        /// Binds every mapping that has no custom mapping to its shared parameter definition from a
        /// bundled shared parameter file. The application's shared parameter file is temporarily
        /// pointed at that bundled file. Failures are collected per mapping and per category so the
        /// remaining mappings still get bound, and then they are reported together in one
        /// exception.
        /// </summary>
        private void AddExtensionParameters(Document doc, ParameterMap map)
        {
            if (doc == null)
                throw new ArgumentNullException(nameof(doc));
            if (map == null)
                throw new ArgumentNullException(nameof(map));

            // Mappings with a custom mapping point at parameters the user already has, so only the
            // default ones are inserted. When none remain, the shared parameter file setting is
            // never touched.
            var mappings = map.Mappings.Where(x => !x.HasCustomMapping).ToList();
            if (mappings.Count == 0) 
                return;

            // The user's current setting is kept here so it can be put back after binding.
            var existingFile = doc.Application.SharedParametersFilename;

            var currentPath= Path.GetDirectoryName(GetType().Assembly.Location) ?? throw new InvalidOperationException("Failed to get executing directory");

            var tempFile = Path.Combine(currentPath, @"Resources", @"COBie Extension Shared Parameters.txt");

            DefinitionFile sharedParamFile;
            try
            {
                doc.Application.SharedParametersFilename = tempFile;
                sharedParamFile = doc.Application.OpenSharedParameterFile();
            }
            catch (Exception e)
            {
                throw new Exception(string.Format(CobieResources.Warning_SharedParameterFileFailed,e.Message),e);
            }
                    
            var bindingFailures=new List<string>();
            using (var t = new Transaction(doc, CobieResources.TransactionName_InsertParameters))
            {
                t.Start();
                foreach (var pMap in mappings)
                {
                    // Definitions are searched by name across every group of the bundled file, and
                    // the first one matching RootParameterName is used. A name missing from the
                    // file is recorded and that mapping is skipped.
                    var paramDef = sharedParamFile.Groups.SelectMany(x => x.Definitions).Cast<ExternalDefinition>().
                        FirstOrDefault(x => x.Name == pMap.RootParameterName);
                    if (paramDef == null)
                    {
                        bindingFailures.Add(string.Format(CobieResources.Warning_ParameterBindFailed, pMap.RootParameterName));
                        continue;
                    }

                    var catSet = new CategorySet();
                    foreach (var bicId in pMap.BICategories.Select(x => x.GetBuiltInCategoryObject()))
                    {
                        // Two built-in categories, given by raw numeric value, are always left out
                        // of the new binding.
                        if (bicId == (BuiltInCategory)(-2000123) || bicId == (BuiltInCategory)(-2008037)) continue;
                        // A category lookup that throws is recorded as a failure. A category that
                        // is null, or that does not allow bound parameters, is left out with no
                        // record.
                        try
                        {
                            var cat = doc.Settings.Categories.get_Item(bicId);
                            if (cat is { AllowsBoundParameters: true })
                                catSet.Insert(cat);
                        }
                        catch (Exception e)
                        {
                            bindingFailures.Add(string.Format(CobieResources.Warning_CategoryInsertFailed,bicId,e));
                        }
                    }

                    // IsInstance decides whether the parameter appears on placed elements or on
                    // their types, and CheckCategoryBindings later searches for elements by the
                    // same flag.
                    Binding paramBinding = pMap.IsInstance
                        ? doc.Application.Create.NewInstanceBinding(catSet)
                        : doc.Application.Create.NewTypeBinding(catSet);
                    try
                    {
                        // Each definition is bound under the Data parameter group.
                        doc.ParameterBindings.Insert(paramDef, paramBinding, GroupTypeId.Data);
                    }
                    catch (Exception e)
                    {
                        bindingFailures.Add(string.Format(CobieResources.Warning_BindFailed,e));
                    }
                }
                // The commit happens even when failures were collected, so the bindings that
                // succeeded are kept before the exception below is thrown.
                t.Commit();
            }

            // The original shared parameter file is restored before any binding failure is thrown.
            try
            {
                doc.Application.SharedParametersFilename = existingFile;
                doc.Application.OpenSharedParameterFile();
            }
            catch (Exception e)
            {
                throw new Exception(string.Format(CobieResources.Warning_SharedParameterResetFailed,e.Message),e);
            }
            if (bindingFailures.Any())
            {
                // All collected messages go into one exception, separated by new lines, and
                // SetupModel does not catch it.
                throw new Exception(string.Format(CobieResources.Error_ParameterBindingFailed,string.Join(Environment.NewLine, bindingFailures)));
            }
        }

        /// <summary>
        /// Writes the facility's linear, area, volume, currency and area measurement values into
        /// project information parameters whose names come from the map. A parameter that cannot be
        /// found is listed in one warning, and the other parameters are still set.
        /// </summary>
        private void SetUnitParameters(Document doc, ParameterMap map, SettingManager settings, out List<string> warnings)
        {
            if (doc == null)
                throw new ArgumentNullException(nameof(doc));
            if (map == null)
                throw new ArgumentNullException(nameof(map));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            warnings = new List<string>();

            using (var t = new Transaction(doc, CobieResources.TransactionName_SetUnitParameters))
            {
                t.Start();
                // All five values are written on the ProjectInformation element, so the bindings
                // from AddExtensionParameters must include that element's category for the lookups
                // to succeed.
                var project = doc.ProjectInformation;
                try
                {
                    // GetSingleParamName turns each fixed COBie field key into the parameter name
                    // in use, which can differ when the map uses custom names.
                    var linearParamName = map.GetSingleParamName(@"COBie.Facility.LinearUnits");
                    var areaParamName = map.GetSingleParamName(@"COBie.Facility.AreaUnits");
                    var volumeParamName = map.GetSingleParamName(@"COBie.Facility.VolumeUnits");
                    var currencyParamName = map.GetSingleParamName(@"COBie.Facility.CurrencyUnit");
                    var areaMeasurementParamName = map.GetSingleParamName(@"COBie.Facility.AreaMeasurement");

                    var linearParam = project.LookupParameter(linearParamName);
                    var areaParam = project.LookupParameter(areaParamName);
                    var volumeParam = project.LookupParameter(volumeParamName);
                    var currencyParam = project.LookupParameter(currencyParamName);
                    var areaMeasurementParam = project.LookupParameter(areaMeasurementParamName);

                    var unitParamsNotFound = new List<string>();

                    // Each null lookup adds the mapped name to the warning list, and setting the
                    // other units continues.
                    if (linearParam == null)
                    {
                        unitParamsNotFound.Add(linearParamName);
                    }
                    else
                    {
                        SetLinearUnits(linearParam, doc, settings);
                    }

                    if (areaParam == null)
                    {
                        unitParamsNotFound.Add(areaParamName);
                    }
                    else
                    {
                        SetAreaUnits(areaParam, doc, settings);
                    }

                    if (volumeParam == null)
                    {
                        unitParamsNotFound.Add(volumeParamName);
                    }
                    else
                    {
                        SetVolumeUnits(volumeParam, doc, settings);
                    }

                    if (currencyParam == null)
                    {
                        unitParamsNotFound.Add(currencyParamName);
                    }
                    else
                    {
                        SetCurrencyUnits(currencyParam, settings);
                    }

                    if (areaMeasurementParam == null)
                    {
                        unitParamsNotFound.Add(areaMeasurementParamName);
                    }
                    else
                    {
                        // The Other standard uses the free-text override from the settings. Any
                        // other standard writes the enum's display value.
                        var measureStd = settings.MeasurementStandard == MeasurementStandards.Other
                            ? settings.MeasurementOverride
                            : settings.MeasurementStandard.GetDisplayValue();
                        areaMeasurementParam.Set(measureStd);
                    }

                    // For example, if the currency and volume parameters are both missing, the
                    // single warning lists both of their names, separated by a comma.
                    if (unitParamsNotFound.Any())
                    {
                        warnings.Add(string.Format(CobieResources.Warning_UnitParametersNotFound,string.Join(", ", unitParamsNotFound)));
                    }
                }
                catch
                {
                    throw new Exception(CobieResources.Warning_UnitParameterSetFailed);
                }
                t.Commit();
            }
        }
        /// <summary>
        /// Turns the linear unit setting into a unit label string. Default follows the length
        /// format of the document's own units.
        /// </summary>
        private void SetLinearUnits(Parameter p, Document doc, SettingManager settings)
        {
            if (p == null)
                throw new ArgumentNullException(nameof(p));
            if (doc == null)
                throw new ArgumentNullException(nameof(doc));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            // An empty ForgeTypeId stays empty when the setting matches no case. The parameter
            // then gets an empty string rather than a label.
            var uId = new ForgeTypeId();
            switch (settings.Linear)
            {
                case LinearUnit.Default:
                {
                    uId = doc.GetUnits().GetFormatOptions(SpecTypeId.Length).GetUnitTypeId();
                    break;
                }
                case LinearUnit.Foot:
                {
                    uId = UnitTypeId.Feet;
                    break;
                }
                case LinearUnit.Inch:
                {
                    uId = UnitTypeId.Inches;
                    break;
                }
                case LinearUnit.mm:
                {
                    uId = UnitTypeId.Millimeters;
                    break;
                }
                case LinearUnit.meter:
                {
                    uId = UnitTypeId.Meters;
                    break;
                }
            }
            // LabelUtils gives Revit's display label for the chosen unit, so the text follows the
            // language Revit is running in.
            p.Set(uId.Empty() ? string.Empty : LabelUtils.GetLabelForUnit(uId));
        }
        /// <summary>
        /// Same scheme as SetLinearUnits for area, with Default following the document's area
        /// format.
        /// </summary>
        private void SetAreaUnits(Parameter p, Document doc, SettingManager settings)
        {
            if (p == null)
                throw new ArgumentNullException(nameof(p));
            if (doc == null)
                throw new ArgumentNullException(nameof(doc));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            var uId = new ForgeTypeId();
            switch (settings.Area)
            {
                case AreaUnit.Default:
                {
                    uId = doc.GetUnits().GetFormatOptions(SpecTypeId.Area).GetUnitTypeId();
                    break;
                }
                case AreaUnit.SqFt:
                {
                    uId = UnitTypeId.SquareFeet;
                    break;
                }
                // Square kilometres and square miles write a label from the localized resources
                // directly and return early, without going through a ForgeTypeId or LabelUtils.
                case AreaUnit.SqKm:
                {
                    p.Set(CobieResources.Label_Unit_Area_SqKm);
                    return;
                }
                case AreaUnit.SqMeter:
                {
                    uId = UnitTypeId.SquareMeters;
                    break;
                }
                case AreaUnit.SqMi:
                {
                    p.Set(CobieResources.Label_Unit_Area_SqMile);
                    return;
                }
            }
            p.Set(uId.Empty() ? string.Empty : LabelUtils.GetLabelForUnit(uId));
        }
        /// <summary>
        /// Same scheme for volume. Any setting outside the three cases leaves the id empty and
        /// writes an empty string.
        /// </summary>
        private void SetVolumeUnits(Parameter p, Document doc, SettingManager settings)
        {
            if (p == null)
                throw new ArgumentNullException(nameof(p));
            if (doc == null)
                throw new ArgumentNullException(nameof(doc));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            var uId = new ForgeTypeId();
            switch (settings.Volume)
            {
                case VolumeUnit.CubicFeet:
                {
                    uId = UnitTypeId.CubicFeet;
                    break;
                }
                case VolumeUnit.CubicMeter:
                {
                    uId = UnitTypeId.CubicMeters;
                    break;
                }
                case VolumeUnit.Default:
                {
                    uId = doc.GetUnits().GetFormatOptions(SpecTypeId.Volume).GetUnitTypeId();
                    break;
                }
            }
            p.Set(uId.Empty() ? string.Empty : LabelUtils.GetLabelForUnit(uId));
        }

        /// <summary>
        /// The currency setting is written as it is, with no lookup or conversion.
        /// </summary>
        private void SetCurrencyUnits(Parameter p, SettingManager settings)
        {
            if (p == null)
                throw new ArgumentNullException(nameof(p));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));
            p.Set(settings.Currency);
        }

        /// <summary>
        /// Makes sure that every mapped parameter already bound in the document covers all the
        /// categories of its mapping. Missing categories are added and the binding is reinserted.
        /// Returns true when nothing needed changing or every ReInsert succeeded. Otherwise
        /// failedBindings holds the names of the rejected definitions.
        /// </summary>
        private bool CheckCategoryBindings(Document doc, out List<string> failedBindings,ParameterMap map)
        {
            if (doc == null)
                throw new ArgumentNullException(nameof(doc));
            if (map == null)
                throw new ArgumentNullException(nameof(map));

            failedBindings = new List<string>();
            // Keyed by definition so that several mappings or fields naming the same parameter
            // share one binding, and their added categories add up before a single ReInsert.
            var bindingsToUpdate = new Dictionary<Definition, ElementBinding>();
            foreach (var mapping in map.Mappings)
            {
                var filter = new ElementMulticategoryFilter(mapping.BICategories.Select(x => x.GetBuiltInCategoryObject()).ToList());
                // Instance mappings search placed elements and type mappings search element types,
                // matching the binding kind chosen in AddExtensionParameters.
                var fC = mapping.IsInstance
                    ? new FilteredElementCollector(doc).WherePasses(filter).WhereElementIsNotElementType()
                    : new FilteredElementCollector(doc).WherePasses(filter).WhereElementIsElementType();

                // Declared outside the field loop, so a binding found for one field carries over
                // to later fields whose parameter was not found. The param null check below keeps
                // such carried values from being queued.
                ElementBinding eb = null;

                foreach (var fld in mapping.Fields.Where(x=>x.IsParameter))
                {
                    // The parameter is read from the first element in the mapping's categories
                    // that has it. If no such element exists, the parameter cannot be checked for
                    // this field.
                    var param = fC.Where(x => x.LookupParameter(fld.Text) != null).Select(x => x.LookupParameter(fld.Text)).
                        FirstOrDefault();

                    // Looks for a queued definition with the same InternalDefinition Id, so a
                    // later mapping adds to the binding already being changed and does not start
                    // again from the one stored in the document.
                    var queuedKey = param == null ? null : bindingsToUpdate.Keys.FirstOrDefault(k =>
                        k is InternalDefinition a && param.Definition is InternalDefinition b && a.Id == b.Id);
                    if (param != null) eb = queuedKey != null ? bindingsToUpdate[queuedKey] : doc.ParameterBindings[param.Definition] as ElementBinding;

                    if (eb == null) continue;

                    var updateNeeded = false;
                    // For example, if the binding covers Doors and the mapping lists Doors and
                    // Windows, only Windows is inserted and the binding is marked for an update.
                    // Categories that are null or do not allow bound parameters are skipped.
                    foreach (var catEnum in mapping.BICategories.Select(x => x.GetBuiltInCategoryObject()))
                    {
                        var cat = doc.Settings.Categories.get_Item(catEnum);
                        if (cat is not { AllowsBoundParameters: true }) continue;
                        if (eb.Categories.Contains(cat)) continue;
                        eb.Categories.Insert(cat);
                        updateNeeded = true;
                    }
                    if(updateNeeded&& param!=null)
                        bindingsToUpdate[queuedKey ?? param.Definition] = eb;
                }
            }

            if (bindingsToUpdate.Count <= 0) 
                return true;

            // The transaction opens only when there are bindings to update, so a document that is
            // already correct is left unchanged.
            using var t = new Transaction(doc, CobieResources.TransactionName_UpdateParameterBindings);
            t.Start();
            foreach (var bind in bindingsToUpdate)
            {
                // A fresh binding of the same kind is built from the widened category set, because
                // ReInsert takes a binding object and not the changed set alone.
                ElementBinding newBinding = bind.Value is InstanceBinding
                    ? doc.Application.Create.NewInstanceBinding(bind.Value.Categories)
                    : doc.Application.Create.NewTypeBinding(bind.Value.Categories);

                if (!doc.ParameterBindings.ReInsert(bind.Key, newBinding))
                {
                    failedBindings.Add(bind.Key.Name);
                }
            }
            t.Commit();
            return failedBindings.Count == 0;
        }

        /// <summary>
        /// Reports whether a schedule type should be copied and gives its schedule name. The
        /// strings are resource-model names and parameter keys, which is why the method is not
        /// localized. Each case pairs a setting flag with the names of the columns that schedule
        /// shows. An enum value with no case throws.
        /// </summary>
        [Localizable(false)]
        private bool ShouldScheduleImport(ScheduleTypes typ, SettingManager stgs, out string scheduleName, ParameterMap map)
        {
            if (stgs == null)
                throw new ArgumentNullException(nameof(stgs));
            if (map == null)
                throw new ArgumentNullException(nameof(map));

             scheduleName = string.Empty;
            bool shouldImport;

            // The column lists are used only by the custom-mapping test at the end.
            var expectedColumns = new List<string>();

            switch (typ)
            {
                case ScheduleTypes.Circuits:
                {
                    shouldImport = stgs.ElectricalCircuits;
                    scheduleName = @"COBie.System (Electrical Circuits)";
                    expectedColumns = new List<string>
                    {
                        @"COBie",
                        @"COBie.System.Name",
                        @"COBie.CreatedBy",
                        @"COBie.CreatedOn",
                        @"COBie.System.Description",
                        @"COBie.System.Category"
                    };
                    break;
                }
                case ScheduleTypes.Component:
                {
                    shouldImport = stgs.Families;
                    scheduleName = @"COBie.Component";
                    expectedColumns = new List<string>
                    {
                        @"COBie",
                        @"COBie.Component.Name",
                        @"COBie.CreatedBy",
                        @"COBie.CreatedOn",
                        @"COBie.Type.Name",
                        @"COBie.Space.Name",
                        @"COBie.Component.Description",
                        @"COBie.Component.SerialNumber",
                        @"COBie.Component.InstallationDate",
                        @"COBie.Component.WarrantyStartDate",
                        @"COBie.Component.TagNumber",
                        @"COBie.Component.BarCode",
                        @"COBie.Component.AssetIdentifier"
                    };
                    break;
                }
                case ScheduleTypes.Doors:
                {
                    shouldImport = stgs.Doors;
                    scheduleName = @"COBie.Component (Doors)";
                    expectedColumns = new List<string>
                    {
                        @"COBie",
                        @"COBie.Component.Name",
                        @"COBie.CreatedBy",
                        @"COBie.CreatedOn",
                        @"COBie.Space.Name",
                        @"COBie.Component.Description",
                        @"COBie.Component.SerialNumber",
                        @"COBie.Component.InstallationDate",
                        @"COBie.Component.WarrantyStartDate",
                        @"COBie.Component.TagNumber",
                        @"COBie.Component.BarCode",
                        @"COBie.Component.AssetIdentifier"
                    };
                    break;
                }
                case ScheduleTypes.Ducts:
                {
                    shouldImport = stgs.DuctSystems;
                    scheduleName = @"COBie.System (Duct Systems)";
                    expectedColumns = new List<string>
                    {
                        @"COBie",
                        @"COBie.System.Name",
                        @"COBie.CreatedBy",
                        @"COBie.CreatedOn",
                        @"COBie.System.Description",
                        @"COBie.System.Category"
                    };
                    break;
                }
                case ScheduleTypes.Floor:
                {
                    shouldImport = stgs.Levels;
                    scheduleName = @"COBie.Floor";
                    expectedColumns = new List<string>
                    {
                        @"COBie",
                        @"COBie.Floor.Name",
                        @"COBie.CreatedBy",
                        @"COBie.CreatedOn",
                        @"COBie.Floor.Category",
                        @"COBie.Floor.Description",
                        @"COBie.Floor.Elevation",
                        @"COBie.Floor.Height"
                    };
                    break;
                }
                case ScheduleTypes.Pipes:
                {
                    shouldImport = stgs.PipeSystems;
                    scheduleName = @"COBie.System (Piping Systems)";
                    expectedColumns = new List<string>
                    {
                        @"COBie",
                        @"COBie.System.Name",
                        @"COBie.CreatedBy",
                        @"COBie.CreatedOn",
                        @"COBie.System.Description",
                        @"COBie.System.Category"
                    };
                    break;
                }
                case ScheduleTypes.Rooms:
                {
                    shouldImport = stgs.Rooms;
                    scheduleName = @"COBie.Space (Rooms)";
                    expectedColumns = new List<string>
                    {
                        @"COBie",
                        @"COBie.Space.Name",
                        @"COBie.Space.Category",
                        @"COBie.CreatedBy",
                        @"COBie.CreatedOn",
                        @"COBie.Space.Description",
                        @"COBie.Space.RoomTag",
                        @"COBie.Space.UsableHeight",
                        @"COBie.Space.GrossArea",
                        @"COBie.Space.NetArea"
                    };
                    break;
                }
                case ScheduleTypes.Spaces:
                {
                    shouldImport = stgs.Spaces;
                    scheduleName = @"COBie.Space (Spaces)";
                    expectedColumns = new List<string>
                    {
                        @"COBie",
                        @"COBie.Space.Name",
                        @"COBie.Space.Category",
                        @"COBie.CreatedBy",
                        @"COBie.CreatedOn",
                        @"COBie.Space.Description",
                        @"COBie.Space.RoomTag",
                        @"COBie.Space.UsableHeight",
                        @"COBie.Space.GrossArea",
                        @"COBie.Space.NetArea"
                    };
                    break;
                }
                case ScheduleTypes.SwitchSystems:
                {
                    shouldImport = stgs.SwitchSystems;
                    scheduleName = @"COBie.System (Switch Systems)";
                    expectedColumns = new List<string>
                    {
                        @"COBie",
                        @"COBie.System.Name",
                        @"COBie.CreatedBy",
                        @"COBie.CreatedOn",
                        @"COBie.System.Description",
                        @"COBie.System.Category"
                    };
                    break;
                }
                case ScheduleTypes.Types:
                {
                    // This case tests its own type-prefixed names for the root, created-by and
                    // created-on columns, unlike the other cases, which share plain COBie names
                    // for them.
                    shouldImport = stgs.Types;
                    scheduleName = @"COBie.Type";
                    expectedColumns = new List<string>
                    {
                        @"COBie.Type",
                        @"COBie.Type.Name",
                        @"COBie.Type.CreatedBy",
                        @"COBie.Type.CreatedOn",
                        @"COBie.Type.Category",
                        @"COBie.Type.Description",
                        @"COBie.Type.AssetType",
                        @"COBie.Type.Manufacturer",
                        @"COBie.Type.ModelNumber",
                        @"COBie.Type.WarrantyGuarantorParts",
                        @"COBie.Type.WarrantyDurationParts",
                        @"COBie.Type.WarrantyGuarantorLabor",
                        @"COBie.Type.WarrantyDurationLabor",
                        @"COBie.Type.WarrantyDurationUnit",
                        @"COBie.Type.ReplacementCost",
                        @"COBie.Type.ExpectedLife",
                        @"COBie.Type.DurationUnit",
                        @"COBie.Type.WarrantyDescription",
                        @"COBie.Type.NominalLength",
                        @"COBie.Type.NominalWidth",
                        @"COBie.Type.NominalHeight",
                        @"COBie.Type.ModelReference",
                        @"COBie.Type.Shape",
                        @"COBie.Type.Size",
                        @"COBie.Type.Color",
                        @"COBie.Type.Finish",
                        @"COBie.Type.Grade",
                        @"COBie.Type.Material",
                        @"COBie.Type.Constituents",
                        @"COBie.Type.Features",
                        @"COBie.Type.AccessibilityPerformance",
                        @"COBie.Type.CodePerformance",
                        @"COBie.Type.SustainabilityPerformance"
                    };
                    break;
                }
                case ScheduleTypes.Windows:
                {
                    shouldImport = stgs.Windows;
                    scheduleName = @"COBie.Component (Windows)";
                    expectedColumns = new List<string>
                    {
                        @"COBie",
                        @"COBie.Component.Name",
                        @"COBie.CreatedBy",
                        @"COBie.CreatedOn",
                        @"COBie.Space.Name",
                        @"COBie.Component.Description",
                        @"COBie.Component.SerialNumber",
                        @"COBie.Component.InstallationDate",
                        @"COBie.Component.WarrantyStartDate",
                        @"COBie.Component.TagNumber",
                        @"COBie.Component.BarCode",
                        @"COBie.Component.AssetIdentifier"
                    };
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException(nameof(typ), typ, null);
            }
            
            // Unless the map uses the Custom parameter system, a schedule is copied only when its
            // flag is set and none of its columns is custom-mapped. For example, if one Floor
            // column has a custom mapping, COBie.Floor is skipped even though Levels is enabled.
            // With the Custom system the flag alone decides.
            if (map.System != ParameterSystems.Custom)
                return shouldImport && expectedColumns.FirstOrDefault(map.ParameterHasCustomMapping) == null;

            return shouldImport;
        }
    }
}
