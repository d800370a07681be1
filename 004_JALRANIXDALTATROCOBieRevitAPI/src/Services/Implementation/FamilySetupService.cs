using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRANIX.DALTATRO.COBie.API;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using DALTATRO.Common.RevitAPI;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using Enums = JALRANIX.DALTATRO.COBie.API.Enums;


namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation
{
    public class FamilySetupService : IFamilySetupService
    {
        private readonly Autodesk.Revit.ApplicationServices.Application _revitApp;

        public FamilySetupService(Autodesk.Revit.ApplicationServices.Application app)
        {
            _revitApp = app ?? throw new ArgumentNullException(nameof(app));
        }


        public void SetupFamily(string famPath, FamilyProcessVM vm, Autodesk.Revit.DB.DefinitionFile df, out List<string> errors)
        {
            Autodesk.Revit.DB.Document famDoc;
            try
            {
                var info = new FileInfo(famPath);
                //fail if the file is read-only which often occurs when multiple users are accessing
                if (info.IsReadOnly)
                {
                    throw new Exception(string.Format(JALRANIX.DALTATRO.COBie.API.Localization.CobieResources.Warning_FileReadOnly, famPath)); 
                }


                // Opening failures, including the read-only check above, are rethrown with the
                // path and the inner message, and the original exception is kept as the inner
                // exception.
                famDoc = _revitApp.OpenDocumentFile(famPath);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(JALRANIX.DALTATRO.COBie.API.Localization.CobieResources.Warning_FamilyOpenFailed, famPath, ex.Message), ex);
            }


            // Save and Close run only if setup returns normally; an exception thrown from setup
            // leaves the document open and unsaved.
            SetupFamily(famDoc, vm, df, out errors);


            famDoc.Save();
            // Close(false) skips a second save because the document was just saved.
            famDoc.Close(false);
        }


        public void SetupFamily(Autodesk.Revit.DB.Document doc, FamilyProcessVM vm, Autodesk.Revit.DB.DefinitionFile df, out List<string> errors)
        {
            errors = new List<string>();
            // The default parameter map is read from the embedded resource on every call, not from
            // any user file.
            var defaultData = SharedData.GetXmlFromEmbeddedFile(typeof(SharedData).Namespace + ".Resources.COBieParameterMap.xml");
            var s = new JALRANIX.DALTATRO.COBie.API.Services.Implementation.XmlSerializer(new BuiltInCategoryService(), new CategoryDataService(doc));


            var xd = new System.Xml.XmlDocument();
            xd.LoadXml(defaultData);
            var defaultParameterMap = s.DeSerializeParameterMap(xd);
            if (defaultParameterMap == null)
            {
                throw new InvalidOperationException("No parameter map was found in the embedded default");
            }


            // Only Types, System, Floor and Space mappings whose category list contains this
            // family's category are processed; a family in any other category gets no parameters.
            var familyMappings = defaultParameterMap.Mappings.Where(x =>
                (x.SheetType == Enums.CobieSheets.Type || x.SheetType == Enums.CobieSheets.System || x.SheetType == Enums.CobieSheets.Floor || x.SheetType == Enums.CobieSheets.Space)
                && x.BICategories.Contains(doc.OwnerFamily.FamilyCategoryId.GetIdNumericValue()));


            using (var tran = new Autodesk.Revit.DB.Transaction(doc, JALRANIX.DALTATRO.COBie.API.Localization.CobieResources.TransactionName_InsertParameters))
            {
                tran.Start();
                foreach (var pm in familyMappings)
                {
                    var param = doc.FamilyManager.get_Parameter(pm.RootParameterName);
                    // Floor and Space parameters are instance parameters unless their root name
                    // contains "type", in any case; System parameters are always instance; every
                    // other sheet adds a type parameter.
                    var paramIsInstance = (pm.SheetType == Enums.CobieSheets.Floor || pm.SheetType == Enums.CobieSheets.Space) ? !pm.RootParameterName.ToLower().Contains("type") : pm.SheetType == Enums.CobieSheets.System;


                    //Add parameter if missing.
                    if (param == null)
                    {
                        // If the name occurs in more than one group, the first match wins. A
                        // definition that is not an ExternalDefinition would make the Cast throw.
                        var pDef = df.Groups.SelectMany(x => x.Definitions) //Search the shared parameter file for the definition; the first instance will do since only the name matters here.
                                               .Where(x => x.Name == pm.RootParameterName).Cast<Autodesk.Revit.DB.ExternalDefinition>().FirstOrDefault();


                        if (pDef == null) //Shared Parameter Not Found (should be impossible)
                        {
                            // A missing definition is reported with the file name, or the
                            // unsaved-file text when the family has no path, and that mapping is
                            // skipped.
                            errors.Add(string.Format(JALRANIX.DALTATRO.COBie.API.Localization.CobieResources.Warning_SharedParameterNotFound, pm.RootParameterName, string.IsNullOrEmpty(doc.PathName) ? JALRANIX.DALTATRO.Common.API.Localization.CommonResources.DefaultText_UnsavedFile : System.IO.Path.GetFileNameWithoutExtension(doc.PathName)));
                            continue;
                        }


                        try
                        {
                            param = doc.FamilyManager.AddParameter(pDef, Autodesk.Revit.DB.GroupTypeId.Data, paramIsInstance);
                        }
                        catch (Exception ex)
                        {
                            errors.Add(string.Format(JALRANIX.DALTATRO.COBie.API.Localization.CobieResources.Warning_ParameterAddFailedFamily, pm.RootParameterName, string.IsNullOrEmpty(doc.PathName) ? JALRANIX.DALTATRO.Common.API.Localization.CommonResources.DefaultText_UnsavedFile : System.IO.Path.GetFileNameWithoutExtension(doc.PathName), ex.Message));
                            continue;
                        }
                    }


                    var fd = vm.Fields.AllFields.FirstOrDefault(x => x.RootParameterName == pm.RootParameterName);


                    //Parameter is added to family; see if there's data to fill - no need to do anything if the name is blank or the field is not a family element
                    if (fd == null || paramIsInstance)
                    {
                        continue;
                    }


                    // Ignore skips the field entirely. Fill writes only to types whose current
                    // value counts as empty. Overwrite writes to every type.
                    IEnumerable<Autodesk.Revit.DB.FamilyType> types;
                    switch (fd.FieldSetting) //determine which types we need to fill.
                    {
                        case Enums.FieldSettings.None:
                            continue;
                        case Enums.FieldSettings.Blank:
                            types = doc.FamilyManager.Types.Cast<Autodesk.Revit.DB.FamilyType>().Where(x =>
                            {
                                switch (param.StorageType)
                                {
                                    case Autodesk.Revit.DB.StorageType.Double:
                                        // Fill mode treats a double as empty only when it has a
                                        // value within 0.0001 of zero; a type with no value at all
                                        // (null) is skipped, not filled.
                                        return x.AsDouble(param) is var val && val.HasValue && Math.Abs(val.GetValueOrDefault()) < 0.0001;
                                    case Autodesk.Revit.DB.StorageType.String:
                                        return string.IsNullOrEmpty(x.AsString(param));
                                    default:
                                        // For storage types other than double and string the type
                                        // always counts as empty, so Fill behaves like Overwrite
                                        // for them.
                                        return true;
                                }
                            });
                            break;
                        case Enums.FieldSettings.All:
                            types = doc.FamilyManager.Types.Cast<Autodesk.Revit.DB.FamilyType>();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }


                    foreach (var typ in types)
                    {
                        var val = GetParameterValue(fd, doc, typ, vm.Settings);
                        // A null value, for example from an unknown column type or a missing
                        // built-in parameter, leaves the type unchanged.
                        if (val != null)
                        {
                            // The current type must be switched before each Set, otherwise every
                            // write would land on whichever type was current before the loop.
                            doc.FamilyManager.CurrentType = typ; //Necessary for the setter functions to operate on the current type.
                            // A failed write is recorded and the loop moves on to the next type,
                            // so one bad type does not abort the whole transaction.
                            try { SetParameterValue(doc, param, val); }
                            catch (Exception ex) { errors.Add(ex.Message); continue; }
                        }
                    }
                }
                tran.Commit();
            }
        }


        /// <summary>
        /// Creates backups of the families.
        /// </summary>
        /// <param name="baseFolder">The base folder in which to create a backup.</param>
        /// <param name="files">The individual file paths to backup.</param>
        public void CreateBackups(string baseFolder, IEnumerable<string> files)
        {
            // The folder name has minute resolution, so two backups of the same folder within one
            // minute share a directory. File.Copy without overwrite then throws on the second copy
            // of any file.
            var basename = @"PreCOBie " + System.DateTime.Now.ToString("yyyy_MM_dd HH_mm");
            var destRoot = Path.Combine(baseFolder, basename);
            if (!Directory.Exists(destRoot))
            {
                Directory.CreateDirectory(destRoot);
            }


            foreach (var filepath in files)
            {
                // This mirrors the relative layout under the new root, for example
                // "C:\Fam\Doors\A.rfa" with base "C:\Fam" becomes "C:\Fam\PreCOBie
                // ...\Doors\A.rfa". The plain string Replace also rewrites any later occurrence of
                // the base text and is case-sensitive.
                var destPath = filepath.Replace(baseFolder, destRoot);
                var destDir = Path.GetDirectoryName(destPath);
                if (!Directory.Exists(destDir))
                {
                    Directory.CreateDirectory(destDir ?? throw new InvalidOperationException(string.Format(JALRANIX.DALTATRO.Common.API.Localization.CommonResources.Error_GetDirectoryFailed, destPath)));
                }
                System.IO.File.Copy(filepath, destPath);
            }
        }


        /// <summary>
        /// Gets a list of RFA families with files format versions not compatible with the current Revit client version.
        /// </summary>
        /// <param name="files">The files to be processed.</param>
        public List<string> GetInvalidFiles(IEnumerable<string> files)
        {
            var result = new List<string>();
            foreach (var filepath in files)
            {
                // An unreadable file is listed with the error message instead of stopping the
                // scan, so the result mixes version entries and error entries.
                try
                {
                    var info = Autodesk.Revit.DB.BasicFileInfo.Extract(filepath);
                    if (!info.IsSavedInCurrentVersion)
                    {
                        result.Add(info.Format + @" : " + Path.GetFileName(filepath));
                    }
                }
                catch (Exception ex)
                {
                    result.Add(string.Format(JALRANIX.DALTATRO.COBie.API.Localization.CobieResources.Warning_FileInfoExtractFailed, ex.Message, Path.GetFileName(filepath)));
                }
            }
            return result;
        }


        /// <summary>
        /// Retrieves the value, to be filled into a family parameter given.
        /// </summary>
        /// <param name="fd">The COBie field.</param>
        /// <param name="famDoc">The current family document.</param>
        /// <param name="typ">The current family type.</param>
        /// <param name="settings">The settings in use.</param>
        /// <returns>The appropriate value.</returns>
        private object GetParameterValue(JALRANIX.DALTATRO.COBie.API.DataModel.FieldData fd, Autodesk.Revit.DB.Document famDoc, Autodesk.Revit.DB.FamilyType typ, SettingManager settings)
        {
            var famname = string.IsNullOrEmpty(famDoc.PathName) ? JALRANIX.DALTATRO.Common.API.Localization.CommonResources.DefaultText_UnsavedFile : System.IO.Path.GetFileNameWithoutExtension(famDoc.PathName);
            switch (fd.FieldType)
            {
                case Enums.ColumnTypes.Name:
                    return ConstructName(typ, settings.NamingType, famDoc);
                case Enums.ColumnTypes.Category:
                    return ExportValueUtilities.GetExportCategory(typ, settings, famDoc);
                case Enums.ColumnTypes.Description:
                    if (!settings.UseDescFromTypeProps)
                    {
                        return famname + "_" + typ.Name;
                    }
                    else
                    {
                        // This returns the type's Description value.
                        return typ.AsString(famDoc.FamilyManager.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_DESCRIPTION));
                    }
                case Enums.ColumnTypes.Manufacturer:
                    return typ.AsString(famDoc.FamilyManager.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MANUFACTURER));
                case Enums.ColumnTypes.ModelNumber:
                    return typ.AsString(famDoc.FamilyManager.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MODEL));
                case Enums.ColumnTypes.ReplacementCost:
                    // Cost is returned as a double, so it can only be written into a double
                    // parameter; a string parameter raises the mismatch error.
                    return typ.AsDouble(famDoc.FamilyManager.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_COST));
                default:
                    return null;
            }
        }


        /// <summary>
        /// Sets the parameter value in the current family document of the current family type.
        /// </summary>
        /// <param name="famDoc">The current family document.</param>
        /// <param name="p">The family parameter to set.</param>
        /// <param name="value">The value to attempt to set.</param>
        private void SetParameterValue(Autodesk.Revit.DB.Document famDoc, Autodesk.Revit.DB.FamilyParameter p, object value)
        {
            // The name is needed only for error messages when the value does not match the
            // parameter's storage.
            var famname = string.IsNullOrEmpty(famDoc.PathName) ? JALRANIX.DALTATRO.Common.API.Localization.CommonResources.DefaultText_UnsavedFile : System.IO.Path.GetFileNameWithoutExtension(famDoc.PathName);
            switch (p.StorageType)
            {
                case Autodesk.Revit.DB.StorageType.Double:
                    if (value is double num)
                    {
                        famDoc.FamilyManager.Set(p, num); break;
                    }
                    else
                    {
                        throw new Exception(string.Format(JALRANIX.DALTATRO.COBie.API.Localization.CobieResources.Warning_FamilyParameterMismatchDouble, p.Definition.Name, famname));
                    }
                case Autodesk.Revit.DB.StorageType.String:
                    if (value is string str)
                    {
                        famDoc.FamilyManager.Set(p, str); break;
                    }
                    else
                    {
                        throw new Exception(string.Format(JALRANIX.DALTATRO.COBie.API.Localization.CobieResources.Warning_FamilyParameterMismatchString, p.Definition.Name, famname));
                    }
                default:
                    // Only double and string parameters can be set here; integer and element-id
                    // parameters always produce this error.
                    throw new Exception(string.Format(JALRANIX.DALTATRO.COBie.API.Localization.CobieResources.Warning_FamilyParameterStorageType, p.Definition.Name, famname));
            }
        }


        /// <summary>
        /// Constructs the name of the given family type based on the given naming configuration.
        /// </summary>
        /// <param name="e">The current type.</param>
        /// <param name="cfg">The configuration to use.</param>
        /// <param name="famDoc">The current family document.</param>
        /// <returns>The name of the type element that should be generated according to the configuration provided.</returns>
        private string ConstructName(Autodesk.Revit.DB.FamilyType e, NamingConfiguration cfg, Autodesk.Revit.DB.Document famDoc)
        {
            var rslt = string.Empty;
            foreach (var field in cfg.Fields)
            {
                var val = GetFieldValue(field, e, famDoc);
                if (string.IsNullOrEmpty(val))
                {
                    continue;
                }
                // Empty field values are skipped entirely, so they add no doubled separators. For
                // example, fields "a", "", "b" with "-" give "a-b-" before cleanup.
                rslt += (cfg.UseSeparator ? val + cfg.Separator : val);
            }
            //Clean up
            if (cfg.UseSeparator && !string.IsNullOrEmpty(cfg.Separator)) //The last entry will have a separator; remove that, otherwise 'a-b-' will be the result with an empty final field.
            {
                if (rslt.EndsWith(cfg.Separator))
                {
                    rslt = rslt.Substring(0, rslt.Length - cfg.Separator.Length);
                }
            }
            return rslt;
        }


        /// <summary>
        /// Gets the field value from a naming field in the given context.
        /// </summary>
        /// <param name="field">The field to use</param>
        /// <param name="e">The type element on which to operate.</param>
        /// <param name="famDoc">The family document on which to operate.</param>
        /// <returns>The value as a string.</returns>
        private string GetFieldValue(JALRANIX.DALTATRO.COBie.API.DataModel.NamingFieldData field, Autodesk.Revit.DB.FamilyType e, Autodesk.Revit.DB.Document famDoc)
        {
            switch (field.FieldValue)
            {
                case Enums.NameFields.FilenameNoExt:
                    if (!string.IsNullOrEmpty(famDoc.PathName)) { return System.IO.Path.GetFileNameWithoutExtension(famDoc.PathName); } else { return JALRANIX.DALTATRO.Common.API.Localization.CommonResources.DefaultText_UnsavedFile; }
                case Enums.NameFields.FixedText:
                    return field.FieldText;
                case Enums.NameFields.FamilyCategory:
                    return famDoc.OwnerFamily?.Category?.Name ?? string.Empty;
                case Enums.NameFields.FamilyName:
                    // This returns the family type's own name, which is what the FamilyName field
                    // produces here.
                    return e.Name;
                case Enums.NameFields.FamilyType:
                    // The FamilyType field reads Type Comments, not the type name; an absent
                    // parameter gives an empty string.
                    var prmType = famDoc.FamilyManager.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_TYPE_COMMENTS);
                    return prmType == null ? string.Empty : e.AsString(prmType);
                case Enums.NameFields.FamilyTypeMark:
                    var prmTypeMark = famDoc.FamilyManager.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_TYPE_MARK);
                    return prmTypeMark == null ? string.Empty : e.AsString(prmTypeMark);
                case Enums.NameFields.FamilyTag:
                    var prmTag = famDoc.FamilyManager.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MARK);
                    return prmTag == null ? string.Empty : e.AsString(prmTag);
                case Enums.NameFields.FamilyParameter:
                    var p = famDoc.FamilyManager.get_Parameter(field.FieldText);
                    // A name matching no family parameter yields an empty string, which
                    // ConstructName then skips.
                    return p != null ? GetParameterRawValue(p, e) : string.Empty;
                case Enums.NameFields.Null:
                default:
                    return string.Empty;
            }
        }


        /// <summary>
        /// Gets the raw value from the given parameter and component.
        /// </summary>
        /// <param name="p">The parameter to query.</param>
        /// <param name="typ">The type on which to query.</param>
        /// <returns>The string representation of the value.</returns>
        private string GetParameterRawValue(Autodesk.Revit.DB.FamilyParameter p, Autodesk.Revit.DB.FamilyType typ)
        {
            switch (p.StorageType)
            {
                case Autodesk.Revit.DB.StorageType.Double:
                    // Doubles are converted to text with the current culture, so the decimal
                    // separator in names depends on the user's locale.
                    return (typ.AsDouble(p)).ToString();
                case Autodesk.Revit.DB.StorageType.None:
                case Autodesk.Revit.DB.StorageType.String:
                    return typ.AsString(p);
                case Autodesk.Revit.DB.StorageType.Integer:
                    return (typ.AsInteger(p)).ToString();
                case Autodesk.Revit.DB.StorageType.ElementId:
                    var id = typ.AsElementId(p);
                    // An unset element id returns null, which the caller treats like an empty
                    // field and skips.
                    return id == Autodesk.Revit.DB.ElementId.InvalidElementId ? null : id.GetIdStringValue();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
