/*
 * Writes COBie values back into Revit element parameters. UpdateModel takes each field whose
 * setting is not None and reports progress for it. For each sheet and column pair it handles, it
 * asks GetElements for the target elements, computes one value per element, and passes that value
 * to SetElemParam. GetElements chooses Revit categories from the parameter map, collects instances
 * or types, can limit them to COBie elements, and either ungroups model groups or drops group
 * members. SetElemParam resolves the single mapped parameter, writes a double or a string, and
 * adds warnings to the caller's two error lists. Ungrouping and parameter writes change the
 * document, so Revit requires a transaction to be open around UpdateModel.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI;
using static JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.COBie.API.Localization;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using System.ComponentModel;
using System.Linq;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation
{
    /// <summary>
    /// Keeps no state between calls except the document, the room lookup service and the event
    /// subscribers. The error lists belong to the caller and are passed in on every call.
    /// </summary>
    public class UpdateService : IUpdateService
    {
        /// <summary>
        /// Used for every read and write: ProjectInformation for the Facility fields, the category
        /// collectors, and group lookups while ungrouping.
        /// </summary>
        private readonly Document _doc;
        /// <summary>
        /// Used only by the Component sheet's Space column, to find the rooms or spaces that hold a
        /// family instance.
        /// </summary>
        private readonly IRoomLocationService _roomLocationService;

        /// <summary>
        /// Both dependencies are required, so a null fails at construction rather than partway
        /// through an update.
        /// </summary>
        public UpdateService(Document doc, IRoomLocationService roomLocationService)
        {
            _doc = doc ?? throw new System.ArgumentNullException(nameof(doc));
            _roomLocationService = roomLocationService ?? throw new System.ArgumentNullException(nameof(roomLocationService));
        }

        /// <summary>
        /// Raised once per field before that field is processed, with a percentage and a localized
        /// message naming the sheet and field.
        /// </summary>
        public event ProgressChangedDelegate? ProgressChanged;

        /// <summary>
        /// Fields are processed in AllFields order. The error lists are only appended to, never
        /// cleared, so entries from earlier calls remain. If a field has no category mapping,
        /// GetElements throws InvalidOperationException. That ends the loop, and fields already
        /// processed stay written.
        /// </summary>
        public void UpdateModel(FieldsVM fields, ParameterMap parameterMap, SettingManager settings, List<string> parameterErrors, List<string> categoryErrors)
        {
            List<FieldData> FieldsToUpdate = fields.AllFields.Where(x => x.FieldSetting != FieldSettings.None).ToList();
            int progressSteps = FieldsToUpdate.Count;
            double progressValue = 0.00;
            // Each field adds an equal share. With 4 fields the reports are 0, 25, 50 and 75, and
            // no report of 100 is made here. With zero fields the division gives positive
            // infinity, but the loop never runs, so the value is never used.
            double progressIncrement = 100.0 / progressSteps;

            foreach (var fd in FieldsToUpdate)
            {
                // Progress is reported before the field's work starts, so subscribers see the
                // field being set, not the field just finished.
                ProgressChanged?.Invoke(progressValue, string.Format(CobieResources.ProgressSteps_SettingField, fd.SheetName, fd.FieldName));

                switch (fd.SheetType)
                {
                    case CobieSheets.Common:
                        switch (fd.FieldType)
                        {
                            case ColumnTypes.CreatedBy:
                                // Instances are pre-filtered on the blank state of
                                // COBie.CreatedBy. Every element that remains gets the selected
                                // contact's email text.
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.CreatedBy"))
                                {
                                    SetElemParam(item, fd, "COBie.CreatedBy", fields.SelectedContact.EmailText, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                // This type pass supplies no parameter name, so GetElements
                                // returns every matching type. In Blank mode only the check inside
                                // SetElemParam keeps existing values.
                                foreach (var item in GetElements(fd, Hierarchy.Type, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings))
                                {
                                    SetElemParam(item, fd, "COBie.Type.CreatedBy", fields.SelectedContact.EmailText, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.CreatedOn:
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.CreatedOn"))
                                {
                                    // The timestamp is built for each element in local time,
                                    // without a time zone. Elements written across a second
                                    // boundary therefore get different values.
                                    SetElemParam(item, fd, "COBie.CreatedOn", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                foreach (var item in GetElements(fd, Hierarchy.Type, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings))
                                {
                                    SetElemParam(item, fd, "COBie.Type.CreatedOn", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.ExternalId:
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.ExternalIdentifier"))
                                {
                                    // UseElementID writes the element id as a string; otherwise
                                    // the Revit UniqueId is written. The type pass below uses its
                                    // own parameter and its own blank pre-filter.
                                    SetElemParam(item, fd, "COBie.ExternalIdentifier", fields.UseElementID ? item.Id.GetIdStringValue() : item.UniqueId, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                foreach (var item in GetElements(fd, Hierarchy.Type, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Type.ExternalIdentifier"))
                                {
                                    SetElemParam(item, fd, "COBie.Type.ExternalIdentifier", fields.UseElementID ? item.Id.GetIdStringValue() : item.UniqueId, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                        }
                        break;
                    case CobieSheets.Facility:
                        switch (fd.FieldType)
                        {
                            case ColumnTypes.Name:
                                // Facility values come from the single ProjectInformation element,
                                // so no category lookup, COBie-only filter or grouping rule
                                // applies. Only the Blank check in SetElemParam can stop the
                                // write. Name comes from BuildingName and ProjectName from the
                                // project Name.
                                SetElemParam(_doc.ProjectInformation, fd, "COBie.Facility.Name", _doc.ProjectInformation.BuildingName, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                break;
                            case ColumnTypes.ProjectName:
                                SetElemParam(_doc.ProjectInformation, fd, "COBie.Facility.ProjectName", _doc.ProjectInformation.Name, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                break;
                        }
                        break;
                    case CobieSheets.Floor:
                        switch (fd.FieldType)
                        {
                            case ColumnTypes.Name:
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Floor.Name"))
                                {
                                    // Floor names are copied from each element's own Name.
                                    SetElemParam(item, fd, "COBie.Floor.Name", item.Name, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.Elevation:
                                // OfType<Level> drops anything in the mapped categories that is
                                // not a Level. Elevation is passed as a double, so only a Double
                                // parameter accepts it; a text parameter gets the not-text
                                // warning.
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Floor.Elevation").OfType<Level>())
                                {
                                    SetElemParam(item, fd, "COBie.Floor.Elevation", item.Elevation, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                        }
                        break;
                    case CobieSheets.Space:
                        switch (fd.FieldType)
                        {
                            case ColumnTypes.Name:
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Space.Name"))
                                {
                                    // The export name comes from ExportValueUtilities with the
                                    // current settings, so naming options there decide what is
                                    // written.
                                    SetElemParam(item, fd, "COBie.Space.Name", ExportValueUtilities.GetExportName(item, settings), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.Area:
                                // Only SpatialElements supply Area; other elements collected from
                                // the mapped categories are skipped.
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Space.GrossArea").OfType<SpatialElement>())
                                {
                                    SetElemParam(item, fd, "COBie.Space.GrossArea", item.Area, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.NetArea:
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Space.NetArea").OfType<SpatialElement>())
                                {
                                    // Net area is written from the same Area property as gross
                                    // area, so both parameters receive the same number.
                                    SetElemParam(item, fd, "COBie.Space.NetArea", item.Area, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                        }
                        break;
                    case CobieSheets.Type:
                        switch (fd.FieldType)
                        {
                            case ColumnTypes.Name:
                                foreach (var item in GetElements(fd, Hierarchy.Type, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Type.Name"))
                                {
                                    SetElemParam(item, fd, "COBie.Type.Name", ExportValueUtilities.GetExportName(item, settings), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.Category:
                                foreach (var item in GetElements(fd, Hierarchy.Type, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Type.Category"))
                                {
                                    SetElemParam(item, fd, "COBie.Type.Category", ExportValueUtilities.GetExportCategory(item, settings), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.Description:
                                foreach (var item in GetElements(fd, Hierarchy.Type, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Type.Description"))
                                {
                                    SetElemParam(item, fd, "COBie.Type.Description", ExportValueUtilities.GetExportDescription(item, settings), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.Manufacturer:
                                foreach (var item in GetElements(fd, Hierarchy.Type, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Type.Manufacturer"))
                                {
                                    // If the manufacturer parameter is missing, the value is null.
                                    // SetElemParam then writes either the NA default text or an
                                    // empty string, depending on SetBlankToNa.
                                    SetElemParam(item, fd, "COBie.Type.Manufacturer", item.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER)?.AsString(), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.ModelNumber:
                                foreach (var item in GetElements(fd, Hierarchy.Type, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Type.ModelNumber"))
                                {
                                    SetElemParam(item, fd, "COBie.Type.ModelNumber", item.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL)?.AsString(), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.ReplacementCost:
                                foreach (var item in GetElements(fd, Hierarchy.Type, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Type.ReplacementCost"))
                                {
                                    // Types without a cost parameter are skipped rather than
                                    // blanked, unlike the text columns above. The cost is passed
                                    // as a double.
                                    Parameter param = item.get_Parameter(BuiltInParameter.ALL_MODEL_COST);
                                    if (param != null)
                                    {
                                        SetElemParam(item, fd, "COBie.Type.ReplacementCost", param.AsDouble(), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                    }
                                }
                                break;
                        }
                        break;
                    case CobieSheets.Component:
                        switch (fd.FieldType)
                        {
                            case ColumnTypes.Name:
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Component.Name"))
                                {
                                    SetElemParam(item, fd, "COBie.Component.Name", ExportValueUtilities.GetExportName(item, settings), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.Space:
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.Component.Space"))
                                {
                                    // rooms or spaces the component sits in
                                    List<SpatialElement>? rooms = item is FamilyInstance famInst ? _roomLocationService.GetRoomOrSpace(famInst, settings) : null;
                                    // Elements that are not family instances, and instances with
                                    // no room, get an empty string here. SetElemParam turns that
                                    // into the NA default text or a blank.
                                    string spaceNames;
                                    if (rooms == null || !rooms.Any())
                                    {
                                        spaceNames = string.Empty;
                                    }
                                    else if (rooms.Count == 1)
                                    {
                                        // A single room contributes the value of its mapped
                                        // COBie.Space.Name parameter.
                                        spaceNames = ExportValueUtilities.GetExportParameterValue(rooms[0], "COBie.Space.Name", parameterMap, settings, ref parameterErrors, "", true, false);
                                    }
                                    else
                                    {
                                        // Several rooms are joined with commas and no spaces:
                                        // rooms whose space names are 101 and 102 give 101,102.
                                        // Errors from all rooms go into a local list and are then
                                        // appended to parameterErrors without removing repeats.
                                        List<string> loopParameterErrors = new List<string>();
                                        spaceNames = string.Join(",", rooms.Select(x => ExportValueUtilities.GetExportParameterValue(x, "COBie.Space.Name", parameterMap, settings, ref loopParameterErrors, "", true, false)));
                                        if (loopParameterErrors.Any())
                                        {
                                            parameterErrors.AddRange(loopParameterErrors);
                                        }
                                    }
                                    // The joined text goes through the same SetElemParam path as
                                    // any other string value.
                                    SetElemParam(item, fd, "COBie.Component.Space", spaceNames, ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                        }
                        break;
                    case CobieSheets.System:
                        switch (fd.FieldType)
                        {
                            case ColumnTypes.Name:
                                foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.System.Name"))
                                {
                                    SetElemParam(item, fd, "COBie.System.Name", ExportValueUtilities.GetExportName(item, settings), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                }
                                break;
                            case ColumnTypes.Category:
                                // When system categories are left blank, nothing is written to
                                // the model for this field.
                                if (settings.SystemCategoryOption != SystemCategoryOptions.LeaveBlank)
                                {
                                    foreach (var item in GetElements(fd, Hierarchy.Instance, fields.COBieElementsOnly, fields.Ungroup, parameterMap, settings, "COBie.System.Category"))
                                    {
                                        // The system category is derived by ExportValueUtilities,
                                        // using the system category option that the check above
                                        // has already tested.
                                        SetElemParam(item, fd, "COBie.System.Category", ExportValueUtilities.GetExportSystemCategory(item, settings), ref categoryErrors, ref parameterErrors, fields.SetBlankToNa, parameterMap);
                                    }
                                }
                                break;
                        }
                        break;
                }
                // Progress advances after every field, including sheet and column pairs that no
                // switch case handles and that therefore write nothing.
                progressValue += progressIncrement;
            }

        }

        /// <summary>
        /// Builds the element list eagerly but returns a lazily filtered sequence. The blank test
        /// therefore runs while UpdateModel iterates, after earlier elements of the same field may
        /// already be written. blankParamName enables the blank pre-filter only when it is
        /// non-empty.
        /// </summary>
        private IEnumerable<Element> GetElements(FieldData fd, Hierarchy hierarchy, bool cobieOnly, bool ungroup, ParameterMap parameterMap, SettingManager settings, [Localizable(false)] string blankParamName = "")
        {
            // gets the built in category or categories to be used
            List<BuiltInCategory>? targetCats;
            // handles fields shared by types and components
            if (fd.SheetType == CobieSheets.Common)
            {
                if (hierarchy == Hierarchy.Type)
                {
                    // On the Common sheet the sheet type cannot separate the mappings, so the root
                    // parameter name decides. A name containing "type" in any letter case, such as
                    // COBie.Type.CreatedBy, picks the type mapping; COBie.CreatedBy picks the
                    // instance mapping. The first match wins.
                    targetCats = parameterMap.Mappings.FirstOrDefault(x => x.RootParameterName.ToLower().Contains("type") && x.ColumnType == fd.FieldType)?.BICategories.Select(x => x.GetBuiltInCategoryObject()).ToList();
                }
                else
                {
                    targetCats = parameterMap.Mappings.FirstOrDefault(x => !x.RootParameterName.ToLower().Contains("type") && x.ColumnType == fd.FieldType)?.BICategories.Select(x => x.GetBuiltInCategoryObject()).ToList();
                }
            }
            else
            {
                // Other sheets match on both sheet and column. A missing mapping leaves targetCats
                // null.
                targetCats = parameterMap.Mappings.FirstOrDefault(x => x.SheetType == fd.SheetType && x.ColumnType == fd.FieldType)?.BICategories.Select(x => x.GetBuiltInCategoryObject()).ToList();
            }

            List<Element> elements = new List<Element>();

            if (targetCats is null)
            {
                // A field with no mapping throws here. A mapping with an empty category list
                // yields no elements instead.
                throw new InvalidOperationException(CobieResources.ErrorText_CategoriesNotFound);
            }

            // gets the elements based on their type
            if (hierarchy == Hierarchy.Both)
            {
                foreach (var cat in targetCats)
                {
                    using FilteredElementCollector collector_Both = new FilteredElementCollector(_doc);
                    elements.AddRange(new FilteredElementCollector(_doc).OfCategory(cat).ToElements());
                }
            }
            else if (hierarchy == Hierarchy.Instance)
            {
                foreach (var cat in targetCats)
                {
                    using FilteredElementCollector collector_Inst = new FilteredElementCollector(_doc);
                    elements.AddRange(new FilteredElementCollector(_doc).OfCategory(cat).WhereElementIsNotElementType().ToElements());
                }
            }
            else if (hierarchy == Hierarchy.Type)
            {
                foreach (var cat in targetCats)
                {
                    using FilteredElementCollector collector_Type = new FilteredElementCollector(_doc);
                    elements.AddRange(new FilteredElementCollector(_doc).OfCategory(cat).WhereElementIsElementType().ToElements());
                }
            }

            // The COBie-only filter runs before the grouping rules, so only elements that would
            // export are ungrouped.
            if (cobieOnly)
            {
                // if cobie only, we want only the cobie elements
                elements = elements.Where(x => UtilityRevit.ShouldElementExport(x, settings, parameterMap, true)).ToList();
            }

            if (ungroup)
            {
                // ungroup any model groups if selected
                var grouped = elements.Where(x => x.GroupId.GetIdNumericValue() != ElementId.InvalidElementId.GetIdNumericValue()).Select(x => x.GroupId);
                foreach (var elemId in grouped)
                {
                    if (_doc.GetElement(elemId) is Group grp)
                    {
                        _ = grp.UngroupMembers();
                    }
                }
            }
            else
            {
                // if we aren't ungrouping, remove any grouped elements from collections
                elements = elements.Where(x => x.GroupId.GetIdNumericValue() == ElementId.InvalidElementId.GetIdNumericValue()).ToList();
            }

            // The pre-filter applies only when a parameter name was given and the field setting is
            // Blank. Any other case returns every collected element except nulls.
            if (string.IsNullOrEmpty(blankParamName) || fd.FieldSetting != FieldSettings.Blank)
            {
                // no target parameter was supplied, or the setting for the field is "overwrite all" so we do not care about parameter blanks
                return elements.Where(x => x is not null);
            }
            else
            {
                // only elements where the named parameter is currently blank
                return elements.Where(x => x is not null && IsParamBlank(x, blankParamName));
            }
        }

        /// <summary>
        /// Each early return writes nothing to the element but records a warning in catErrors only
        /// once per distinct message. A missing mapping met on thousands of elements is therefore
        /// listed once. The lists are only appended to, never replaced.
        /// </summary>
        private void SetElemParam(Element elem, FieldData fd, [Localizable(false)] string rootParamName, object? newValue, ref List<string> catErrors, ref List<string> paramErrors, bool setBlankAsNa, ParameterMap parameterMap)
        {
            // skip the panel type named "Wall", a system type excluded from export
            if (elem is PanelType && elem.Name == "Wall")
            {
                return;
            }

            // skip if unmappable
            var map = parameterMap.Mappings.FirstOrDefault(x => x.RootParameterName == rootParamName);
            if (map is null)
            {
                string warningMsg = string.Format(CobieResources.Warning_NoMapping, rootParamName);
                if (!catErrors.Contains(warningMsg))
                {
                    catErrors.Add(warningMsg);
                }
                return;
            }

            // skip if it has too many parameter fields
            var fields = map.Fields.Where(x => x.IsParameter).ToList();
            // Exactly one parameter field must be mapped. Zero fields, or for example two, both
            // produce the multi-mapping warning with that count, and nothing is written.
            if (fields.Count != 1)
            {
                string warningMsg = string.Format(CobieResources.Warning_Update_MultiMapping, rootParamName, fields.Count);
                if (!catErrors.Contains(warningMsg))
                {
                    catErrors.Add(warningMsg);
                }
                return;
            }

            // get the actual parameter
            Parameter? param = elem.LookupParameter(parameterMap.GetSingleParamName(rootParamName));

            bool updateParam = true;
            // A missing parameter is reported with its mapped name, a type or instance label and
            // the element's category name, again once per distinct message.
            if (param == null)
            {
                string elementKind = elem is ElementType ? CobieResources.Warning_Update_ParameterMismatch_TypeLabel : CobieResources.Warning_Update_ParameterMismatch_InstanceLabel;
                string warningMsg = string.Format(CobieResources.Warning_Update_ParameterMismatch, parameterMap.GetSingleParamName(rootParamName), elementKind, elem.Category.Name);
                if (!catErrors.Contains(warningMsg))
                {
                    catErrors.Add(warningMsg);
                }
                return;
            }


            // update logic is here - mainly handles the erase conditions
            if (fd.FieldSetting == FieldSettings.Blank)
            {
                // if the field is set to only update fields where the parameter is blank, handle that here
                if (param.StorageType == StorageType.Double && Math.Abs(param.AsDouble()) > 0.0001)
                {
                    // there is some real value in here, stop
                    updateParam = false;
                }
                else if (param.StorageType == StorageType.String && !string.IsNullOrEmpty(param.AsString()))
                {
                    // the string has content, stop
                    updateParam = false;
                }
            }

            // the parameter already holds a value that must be kept
            if (!updateParam)
            {
                // updateParam turns false only in Blank mode. A Double larger than 0.0001 in
                // magnitude, or a non-empty String, counts as filled. A stored 0.00005 counts as
                // blank and is overwritten. Other storage types are never treated as filled, so
                // they reach the unsupported-storage warning below.
                return;
            }

            // try and set the parameter
            try
            {
                // Only Double and String storage are written, and the new value's runtime type
                // must match the storage.
                switch (param.StorageType)
                {
                    case StorageType.Double:
                        // A double such as an area, elevation or cost is passed to Set unchanged.
                        // Any other value on a Double parameter, including null or text, is only
                        // reported.
                        if (newValue is double newAmt)
                        {
                            param.Set(newAmt);
                        }
                        else
                        {
                            // something weird has happened
                            string errText = string.Format(CobieResources.Warning_Update_ParameterNotLengthOrArea, param.Definition.Name);
                            if (!paramErrors.Contains(errText))
                            {
                                paramErrors.Add(errText);
                            }
                        }

                        break;
                    case StorageType.String:
                        // Null or empty input becomes the NA default text when setBlankAsNa is
                        // true, otherwise an empty string. In Blank mode an empty parameter can
                        // therefore be filled with NA.
                        if (string.IsNullOrEmpty(newValue?.ToString()))
                        {
                            param.Set(setBlankAsNa ? CobieResources.DefaultText_NA : string.Empty);
                        }
                        else if (newValue is string newVal)
                        {
                            param.Set(newVal);
                        }
                        else
                        {
                            // A non-empty value that is not a string, such as a double sent to a
                            // text parameter, is not converted; it only yields the not-text
                            // warning.
                            string errText = string.Format(CobieResources.Warning_Update_ParameterNotText, param.Definition.Name);
                            if (!paramErrors.Contains(errText))
                            {
                                paramErrors.Add(errText);
                            }
                        }

                        break;
                    default:
                        // unsupported storage type
                        string unsupportedError = string.Format(CobieResources.Warning_Update_ParameterIncorrectStorage, param.Definition.Name);
                        if (!paramErrors.Contains(unsupportedError))
                        {
                            paramErrors.Add(unsupportedError);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures thrown by Set are caught per element. Unlike the other warnings they
                // are not de-duplicated, so each failing element adds an entry with its id and the
                // exception message.
                paramErrors.Add(string.Format(CobieResources.Warning_Update_SetFailed, parameterMap.GetSingleParamName(rootParamName), elem.Id.GetIdNumericValue(), ex.Message));
            }
        }

        /// <summary>
        /// Treats a missing parameter, or one whose AsString gives null or empty text, as blank.
        /// Revit returns null from AsString for non-string storage, so numeric parameters count as
        /// blank here even when they hold a value.
        /// </summary>
        private bool IsParamBlank(Element e, string paramName)
        {
            Parameter? param = e.LookupParameter(paramName);
            return string.IsNullOrEmpty(param?.AsString() ?? string.Empty);
        }
    }
}
