namespace JALRANIX.DALTATRO.COBie.API
{
    using System;

    /// <summary>
    /// Namespace wrapper for enums, very handly for managing the categorization and display of enums.
    /// </summary>
    public static class Enums
    {
        #region Methods

        /// <summary>
        /// Display value for an enum.
        /// </summary>
        /// <returns>Friendly display value for the enum.</returns>
        public static string GetDisplayValue(this Enum convEnum)
        {
            // Each option enum is its own type, so at most one of these tests can match and their
            // order does not change the result.
            if (convEnum is LinearUnit linear)
                return GetDisplayLinear(linear);
            if (convEnum is AreaUnit area)
                return GetDisplayArea(area);
            if (convEnum is VolumeUnit volume)
                return GetDisplayVolume(volume);
            if (convEnum is CurrencyUnit currency)
                return GetDisplayCurrency(currency);
            if (convEnum is MeasurementStandards standard)
                return GetDisplayMeasurement(standard);
            if (convEnum is PriorityOptions priority)
                return GetDisplayPriority(priority);
            if (convEnum is NameFields nameField)
                return GetDisplayNameField(nameField);
            if (convEnum is ImportMode importMode)
                return GetDisplayImportMode(importMode);
            if (convEnum is SystemCategoryOptions systemCategory)
                return GetDisplaySystemCategory(systemCategory);
            if (convEnum is CobieSheets sheet)
                return GetDisplaySheet(sheet);
            if (convEnum is ColumnTypes column)
                return GetDisplayColumn(column);
            if (convEnum is DataTypes dataType)
                return GetDisplayDataType(dataType);
            // Enums with no mapper of their own, such as Hierarchy, IDStyle or RoomOption, get
            // their member name split at capitals, with no localization.
            return DALTATRO.COBie.API.SharedData.ExpandByCapitals(convEnum.ToString());
        }

        /// <summary>
        /// Attempt to find what column types a header is representing.
        /// </summary>
        /// <param name="header">String that represents a column header.</param>
        /// <returns>Parsed column value type.</returns>
        public static ColumnTypes? GetColumnType(string header)
        {
            // A null or empty header means "no column" rather than an error. A header made only of
            // whitespace is not caught here and ends as null further down.
            if (string.IsNullOrEmpty(header))
            {
                return null;
            }

            // Enum.IsDefined with a string compares member names exactly and is case-sensitive. A
            // header must match a member name letter for letter to be accepted here. Numeric
            // headers such as "12" are not names, so they are rejected and never reach Enum.Parse.
            if (Enum.IsDefined(typeof(ColumnTypes), header))
            {
                // An exact name always wins over the abbreviation rules below. For example,
                // "ExtSystem" and "ExternalProjectObject" resolve here directly.
                return (ColumnTypes)Enum.Parse(typeof(ColumnTypes), header);
            }

            // Special cases
            if (header.Contains("Ext") && !header.Contains("External") && Enum.IsDefined(typeof(ColumnTypes), header.Replace("Ext", "External")))
            {
                // This expands the short form. For example, "ExtProjectObject" becomes
                // "ExternalProjectObject". The guard against "External" is needed because
                // replacing "Ext" inside "External" would give "Externalernal". Replace acts on
                // every occurrence, not just the first.
                return (ColumnTypes)Enum.Parse(typeof(ColumnTypes), header.Replace("Ext", "External"));
            }

            // This is the reverse direction. For example, "ExternalSystem" becomes "ExtSystem" and
            // "ExternalObject" becomes "ExtObject". Both spellings of a header map to the same
            // member, whichever form the enum uses.
            if (header.Contains("External") && Enum.IsDefined(typeof(ColumnTypes), header.Replace("External", "Ext")))
            {
                return (ColumnTypes)Enum.Parse(typeof(ColumnTypes), header.Replace("External", "Ext"));
            }

            // These are alternate header spellings with no member of that name. The switch is
            // reached only after the exact and Ext/External lookups have failed.
            switch (header)
            {
                // Neither "ExtIdentifier" nor "ExternalIdentifier" is a member name, so the swap
                // rules above cannot resolve them. Both are mapped here explicitly.
                case "ExtIdentifier":
                case "ExternalIdentifier":
                    return ColumnTypes.ExternalId;

                case "FloorName":
                    return ColumnTypes.Floor;

                case "GivenName":
                    return ColumnTypes.FirstName;

                case "FamilyName":
                    return ColumnTypes.LastName;

                case "PostalBox":
                    return ColumnTypes.PoBox;

                case "StateRegion":
                    return ColumnTypes.State;

                case "PostalCode":
                    return ColumnTypes.Zip;

                // Unrecognised headers give null rather than throwing, so callers can skip columns
                // they do not know.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Utility routine for matching sheet type strings to COBieSheets enum.
        /// </summary>
        /// <param name="sheetType">CobieSheets Enum.</param>
        /// <returns>The known English language tab name. (Not localized).</returns>
        public static string GetSpreadsheetTabName(CobieSheets sheetType)
        {
            // The tab name is the member name itself. Renaming one of these members changes the
            // tab it is matched against.
            switch (sheetType)
            {
                case CobieSheets.Attribute:
                case CobieSheets.Component:
                case CobieSheets.Contact:
                case CobieSheets.Coordinate:
                case CobieSheets.Facility:
                case CobieSheets.Floor:
                case CobieSheets.Space:
                case CobieSheets.Type:
                case CobieSheets.System:
                case CobieSheets.Zone:
                    return sheetType.ToString();

                // Unset, None, All and any undefined value have no tab and throw. Callers must
                // pass one of the ten data sheets.
                default:
                    throw new ArgumentOutOfRangeException(nameof(sheetType), sheetType, null);
            }
        }

        private static string GetDisplayLinear(LinearUnit un)
        {
            // Unknown or undefined values show the shared error text instead of throwing. The same
            // holds for area, volume, currency and system category below.
            switch (un)
            {
                case LinearUnit.Default:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Default;

                case LinearUnit.Foot:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Linear_Foot;

                case LinearUnit.Inch:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Linear_Inch;

                case LinearUnit.meter:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Linear_Meter;

                case LinearUnit.mm:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Linear_Millimeter;

                default:
                    return DALTATRO.Common.API.Localization.CommonResources.DefaultText_Error;
            }
        }

        private static string GetDisplayArea(AreaUnit un)
        {
            switch (un)
            {
                case AreaUnit.Default:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Default;

                case AreaUnit.SqFt:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Area_SqFt;

                case AreaUnit.SqKm:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Area_SqKm;

                case AreaUnit.SqMeter:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Area_SqM;

                case AreaUnit.SqMi:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Area_SqMile;

                default:
                    return DALTATRO.Common.API.Localization.CommonResources.DefaultText_Error;
            }
        }

        private static string GetDisplayVolume(VolumeUnit un)
        {
            switch (un)
            {
                case VolumeUnit.CubicFeet:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Volume_CuFt;

                case VolumeUnit.CubicMeter:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Volume_CuMeter;

                case VolumeUnit.Default:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Default;

                default:
                    return DALTATRO.Common.API.Localization.CommonResources.DefaultText_Error;
            }
        }

        private static string GetDisplayCurrency(CurrencyUnit un)
        {
            switch (un)
            {
                case CurrencyUnit.Default:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Default;

                case CurrencyUnit.Dollar:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Currency_Dollar;

                case CurrencyUnit.Euro:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Currency_Euro;

                case CurrencyUnit.Pound:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_Currency_Pound;

                default:
                    return DALTATRO.Common.API.Localization.CommonResources.DefaultText_Error;
            }
        }

        private static string GetDisplayMeasurement(MeasurementStandards ms)
        {
            switch (ms)
            {
                case MeasurementStandards.RevitDefault:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_MeasurementStandard_RevitDefault;

                case MeasurementStandards.ASTM:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_MeasurementStandard_AstmE1836;

                case MeasurementStandards.BOMAGross:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_MeasurementStandard_BomaGross;

                case MeasurementStandards.BOMAIndustrial:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_MeasurementStandard_BomaIndistrial;

                case MeasurementStandards.BOMAMixed:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_MeasurementStandard_BomaMixedUse;

                case MeasurementStandards.BOMAmuResidential:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_MeasurementStandard_BomaMultiUnitResidential;

                case MeasurementStandards.BOMAOffice:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_MeasurementStandard_BomaOffice;

                case MeasurementStandards.BOMARetail:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_MeasurementStandard_BomaRetail;

                case MeasurementStandards.GWCAR:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_MeasurementStandard_Gwcar;

                case MeasurementStandards.IFMA:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Unit_MeasurementStandard_IfmaE1836;

                // MeasurementStandards.Other and any undefined value both land here and show the
                // "Other" label.
                default:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Other;
            }
        }

        private static string GetDisplayPriority(PriorityOptions p)
        {
            switch (p)
            {
                case PriorityOptions.AssemblyCode_Uniformat:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_Uniformat;

                case PriorityOptions.StandardizedDataMasterformat:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_CmMasterformat;

                case PriorityOptions.StandardizedDataOC21:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_CmOc21;

                case PriorityOptions.StandardizedDataOC22:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_CmOc22;

                case PriorityOptions.StandardizedDataOC23:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_CmOc23;

                case PriorityOptions.StandardizedDataUniformat:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_CmUniformat;

                case PriorityOptions.Keynote:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_Keynote;

                case PriorityOptions.OmniClass:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_RevitOc;

                // NA uses the COBie "N/A" text, while NameFields.NA shows "not used". The two look
                // alike but are worded differently.
                case PriorityOptions.NA:
                    return DALTATRO.COBie.API.Localization.CobieResources.DefaultText_NA;

                case PriorityOptions.UniclassPr:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_CmUniclassPr;

                case PriorityOptions.UniclassEf:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_CmUniclassEf;

                // Values without a resource fall back to the split member name rather than error
                // text.
                default:
                    return DALTATRO.COBie.API.SharedData.ExpandByCapitals(p.ToString());
            }
        }

        private static string GetDisplaySystemCategory(SystemCategoryOptions sc)
        {
            switch (sc)
            {
                // This reuses the OmniClass 21 priority label, so system category and priority
                // show identical text for this option.
                case SystemCategoryOptions.CMOmniClass21:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_CmOc21;

                case SystemCategoryOptions.CMUniclassSs:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_SystemCategory_CmUniclassSs;

                case SystemCategoryOptions.CMUniFormat:
                    // This reuses the Uniformat priority label, shared with
                    // PriorityOptions.StandardizedDataUniformat.
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Priority_CmUniformat;

                case SystemCategoryOptions.LeaveBlank:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_SystemCategory_Blank;

                default:
                    return DALTATRO.Common.API.Localization.CommonResources.DefaultText_Error;
            }
        }

        private static string GetDisplayNameField(NameFields fld)
        {
            switch (fld)
            {
                // GUID is shown as the literal member name in every language.
                case NameFields.GUID:
                    return fld.ToString(); // no translation

                case NameFields.NA:
                    return DALTATRO.COBie.API.Localization.CobieResources.DefaultText_NotUsed;

                case NameFields.Number:
                    return DALTATRO.Common.API.Localization.CommonResources.Label_Number;

                case NameFields.Name:
                    return DALTATRO.Common.API.Localization.CommonResources.Label_Name;

                case NameFields.Level:
                    return DALTATRO.Common.API.Localization.CommonResources.Label_Level;

                case NameFields.Family:
                    return DALTATRO.Common.API.Localization.CommonResources.Label_Family;

                case NameFields.Type:
                    // This reuses the Type sheet name as the label for the Type naming field.
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_Type;

                case NameFields.TypeMark:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_TypeMark;

                case NameFields.TypeDescription:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_TypeDescription;

                case NameFields.SystemName:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_SystemName;

                case NameFields.SystemClassification:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_SystemClassification;

                case NameFields.SystemType:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_SystemType;

                case NameFields.Mark:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Mark;

                case NameFields.ElementId:
                    return DALTATRO.Common.API.Localization.CommonResources.Label_ElementId;

                case NameFields.RevitCategory:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_RevitCategory;

                case NameFields.Manual:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Manual;

                case NameFields.Custom:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_Custom;

                default:
                    return DALTATRO.COBie.API.SharedData.ExpandByCapitals(fld.ToString());
            }
        }

        private static string GetDisplayImportMode(ImportMode md)
        {
            switch (md)
            {
                case ImportMode.AddIgnore:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_ImportModes_MergeIgnore;

                case ImportMode.AddOverwrite:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_ImportModes_MergeOverwrite;

                case ImportMode.Replace:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_ImportModes_Replace;

                default:
                    return DALTATRO.COBie.API.SharedData.ExpandByCapitals(md.ToString());
            }
        }

        private static string GetDisplaySheet(CobieSheets sheet)
        {
            switch (sheet)
            {
                // None shows a plain dash that is not localized. Unset has no case and falls
                // through to its member name.
                case CobieSheets.None:
                    return "-";

                case CobieSheets.All:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_All;

                case CobieSheets.Attribute:
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_Attribute;

                case CobieSheets.Contact:
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_Contact;

                case CobieSheets.Coordinate:
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_Coordinate;

                case CobieSheets.Facility:
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_Facility;

                case CobieSheets.Floor:
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_Floor;

                case CobieSheets.Type:
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_Type;

                case CobieSheets.Component:
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_Component;

                case CobieSheets.Space:
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_Space;

                case CobieSheets.System:
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_System;

                case CobieSheets.Zone:
                    return DALTATRO.COBie.API.Localization.CobieResources.SheetName_Zone;

                // Any sheet without a resource, including Unset, shows its raw member name, not
                // split at capitals.
                default:
                    return sheet.ToString();
            }
        }

        private static string GetDisplayColumn(ColumnTypes column)
        {
            switch (column)
            {
                // None shows a plain dash that is not localized, matching the sheet mapper.
                case ColumnTypes.None:
                    return "-";

                case ColumnTypes.CreatedBy:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_CratedBy;

                case ColumnTypes.CreatedOn:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_CreatedOn;

                case ColumnTypes.ExternalId:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_ExternalId;

                case ColumnTypes.Name:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Name;

                case ColumnTypes.ProjectName:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_ProjectName;

                case ColumnTypes.Elevation:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Elevation;

                case ColumnTypes.GrossArea:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_GrossArea;

                case ColumnTypes.NetArea:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_NetArea;

                case ColumnTypes.Category:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Category;

                case ColumnTypes.Description:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Description;

                case ColumnTypes.Manufacturer:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Manufacturer;

                case ColumnTypes.ModelNumber:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_ModelNumber;

                case ColumnTypes.ReplacementCost:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_ReplacementCost;

                case ColumnTypes.Floor:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Floor;

                case ColumnTypes.FirstName:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_FirstName;

                case ColumnTypes.LastName:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_LastName;

                case ColumnTypes.OrganizationCode:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_OrganizationCode;

                case ColumnTypes.PoBox:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_PoBox;

                case ColumnTypes.State:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_State;

                case ColumnTypes.Zip:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Zip;

                case ColumnTypes.Space:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Space;

                case ColumnTypes.Email:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Email;

                case ColumnTypes.Company:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Company;

                case ColumnTypes.Department:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Department;

                case ColumnTypes.Phone:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Phone;

                case ColumnTypes.Street:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Street;

                case ColumnTypes.Town:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Town;

                case ColumnTypes.Country:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Country;

                case ColumnTypes.Area:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Area;

                case ColumnTypes.AssetIdentifier:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_AssetIdentifier;

                case ColumnTypes.BarCode:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_BarCode;

                case ColumnTypes.InstallationDate:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_InstallationDate;

                case ColumnTypes.Length:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Length;

                case ColumnTypes.SerialNumber:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_SerialNumber;

                case ColumnTypes.TagNumber:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_TagNumber;

                case ColumnTypes.WarrantyStartDate:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_WarrantyStartDate;

                case ColumnTypes.AreaMeasurement:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_AreaMeasurement;

                case ColumnTypes.AreaUnits:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_AreaUnits;

                case ColumnTypes.CurrencyUnit:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_CurrencyUnit;

                case ColumnTypes.LinearUnits:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_LinearUnits;

                case ColumnTypes.Phase:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Phase;

                case ColumnTypes.ProjectDescription:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_ProjectDescription;

                case ColumnTypes.SiteDescription:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_SiteDescription;

                case ColumnTypes.SiteName:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_SiteName;

                case ColumnTypes.VolumeUnits:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_VolumeUnits;

                case ColumnTypes.Height:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Height;

                case ColumnTypes.RoomTag:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_RoomTag;

                case ColumnTypes.UsableHeight:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_UsableHeight;

                case ColumnTypes.AccessibilityPerformance:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_AccessibilityPerformance;

                case ColumnTypes.AssetType:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_AssetType;

                case ColumnTypes.CodePerformance:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_CodePerformance;

                case ColumnTypes.Color:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Color;

                case ColumnTypes.Constituents:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Consituents;

                case ColumnTypes.DurationUnit:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_DurationUnit;

                case ColumnTypes.ExpectedLife:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_ExpectedLife;

                case ColumnTypes.Features:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Features;

                case ColumnTypes.Finish:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Finish;

                case ColumnTypes.Grade:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Grade;

                case ColumnTypes.Material:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Material;

                case ColumnTypes.ModelReference:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_ModelReference;

                case ColumnTypes.NominalHeight:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_NominalHeight;

                case ColumnTypes.NominalLength:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_NominalLength;

                case ColumnTypes.NominalWidth:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_NominalWidth;

                case ColumnTypes.Shape:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Shape;

                case ColumnTypes.Size:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_Size;

                case ColumnTypes.SustainabilityPerformance:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_SustainabilityPerformance;

                case ColumnTypes.WarrantyDescription:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_WarrantyDescription;

                case ColumnTypes.WarrantyDurationLabor:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_WarrantyDurationLabor;

                case ColumnTypes.WarrantyDurationParts:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_WarrantyDurationParts;

                case ColumnTypes.WarrantyDurationUnit:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_WarrantyDurationUnit;

                case ColumnTypes.WarrantyGuarantorLabor:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_WarrantyGuarantorLabor;

                case ColumnTypes.WarrantyGuarantorParts:
                    return DALTATRO.COBie.API.Localization.CobieResources.ColumnName_WarrantyGuarantorParts;

                // Columns without a resource fall back to the raw member name. This includes
                // Unset, SheetName, RowName, the Ext and External columns, the coordinates and the
                // rotations.
                default:
                    return column.ToString();
            }
        }

        private static string GetDisplayDataType(DataTypes dt)
        {
            switch (dt)
            {
                case DataTypes.Unknown:
                    return DALTATRO.Common.API.Localization.CommonResources.DefaultText_Unknown;

                case DataTypes.YesNo:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_DataType_YesNo;

                case DataTypes.Text:
                    return DALTATRO.COBie.API.Localization.CobieResources.Label_DataType_Text;

                // Undefined data type values show their raw name or number.
                default:
                    return dt.ToString();
            }
        }
        #endregion Methods

        #region Enums

        /// <summary>
        /// COBie option enum.
        /// </summary>
        public enum AreaUnit
        {
            /// <summary>
            /// Default.
            /// </summary>
            Default = 0,

            /// <summary>
            /// Square foot.
            /// </summary>
            SqFt = 1,

            /// <summary>
            /// Square mile.
            /// </summary>
            SqMi = 2,

            /// <summary>
            /// Square meter.
            /// </summary>
            SqMeter = 3,

            /// <summary>
            /// Square kilometer.
            /// </summary>
            SqKm = 4
        }

        /// <summary>
        /// Sheet names.
        /// </summary>
        public enum CobieSheets
        {
            /// <summary>
            /// Unset.
            /// </summary>
            Unset = 0,

            /// <summary>
            /// No returns.
            /// </summary>
            None = 1,

            /// <summary>
            /// Return all.
            /// </summary>
            All = 2,

            /// <summary>
            /// COBie attribute.
            /// </summary>
            Attribute = 3,

            /// <summary>
            /// COBie contact.
            /// </summary>
            Contact = 4,

            /// <summary>
            /// COBie coordinate.
            /// </summary>
            Coordinate = 5,

            /// <summary>
            /// COBie facility.
            /// </summary>
            Facility = 6,

            /// <summary>
            /// COBie floor.
            /// </summary>
            Floor = 7,

            /// <summary>
            /// COBie type.
            /// </summary>
            Type = 8,

            /// <summary>
            /// COBie component.
            /// </summary>
            Component = 9,

            /// <summary>
            /// COBie space.
            /// </summary>
            Space = 10,

            /// <summary>
            /// COBie system.
            /// </summary>
            System = 11,

            /// <summary>
            /// COBie zone.
            /// </summary>
            Zone = 12,

            /// <summary>
            /// Fields shared by all sheets.
            /// </summary>
            Common = 13
        }

        /// <summary>
        /// Worksheet columns.
        /// </summary>
        public enum ColumnTypes
        {
            /// <summary>
            /// Unset.
            /// </summary>
            Unset = 0,

            /// <summary>
            /// No entry.
            /// </summary>
            None = 1,

            #region Attribute and Element

            /// <summary>
            /// CreatedBy attribute.
            /// </summary>
            CreatedBy = 2,

            /// <summary>
            /// CreatedOn attribute.
            /// </summary>
            CreatedOn = 3,

            #endregion Attribute and Element

            #region ContactEmail

            /// <summary>
            /// ContactEmail data.
            /// </summary>
            Email = 4,

            /// <summary>
            /// ContactCompany data.
            /// </summary>
            Company = 5,

            /// <summary>
            /// ContactDepartment data.
            /// </summary>
            Department = 6,

            /// <summary>
            /// ContactPhone data.
            /// </summary>
            Phone = 7,

            /// <summary>
            /// ContactStreet data.
            /// </summary>
            Street = 8,

            /// <summary>
            /// ContactTown data.
            /// </summary>
            Town = 9,

            /// <summary>
            /// ContactCountry data.
            /// </summary>
            Country = 10,

            #endregion ContactEmail

            #region System

            /// <summary>
            /// System ExternalID data.
            /// </summary>
            ExternalId = 11,

            /// <summary>
            /// Name data.
            /// </summary>
            Name = 12,

            #endregion System

            #region Project

            /// <summary>
            /// ProjectName data.
            /// </summary>
            ProjectName = 13,

            #endregion Project

            #region Level

            /// <summary>
            /// Level Elevation data.
            /// </summary>
            Elevation = 14,

            /// <summary>
            /// GrossArea data.
            /// </summary>
            GrossArea = 15,

            /// <summary>
            /// NetArea data.
            /// </summary>
            NetArea = 16,

            #endregion Level

            #region Type

            /// <summary>
            /// Category data.
            /// </summary>
            Category = 17,

            /// <summary>
            /// Description data.
            /// </summary>
            Description = 18,

            /// <summary>
            /// Manufacturer data.
            /// </summary>
            Manufacturer = 19,

            /// <summary>
            /// ModelNumber data.
            /// </summary>
            ModelNumber = 20,

            /// <summary>
            /// ReplacementCost data.
            /// </summary>
            ReplacementCost = 21,

            #endregion Type

            #region Floor

            /// <summary>
            /// Floor (naming) data.
            /// </summary>
            Floor = 22,

            #endregion Floor

            #region Space

            /// <summary>
            /// Space (naming) data.
            /// </summary>
            Space = 23,

            #endregion Space

            #region Contact

            /// <summary>
            /// Contact FirstName data.
            /// </summary>
            FirstName = 24,

            /// <summary>
            /// Contact LastName data.
            /// </summary>
            LastName = 25,

            /// <summary>
            /// Contact OrganizationCode data.
            /// </summary>
            OrganizationCode = 26,

            /// <summary>
            /// Contact PoBox data.
            /// </summary>
            PoBox = 27,

            /// <summary>
            /// Contact State data.
            /// </summary>
            State = 28,

            /// <summary>
            /// Contact Zip data.
            /// </summary>
            Zip = 29,

            /// <summary>
            /// Area data.
            /// </summary>
            Area = 30,

            #endregion Contact

            #region Component

            /// <summary>
            /// Component AssetIdentifier data.
            /// </summary>
            AssetIdentifier = 31,

            /// <summary>
            /// Component BarCode data.
            /// </summary>
            BarCode = 32,

            /// <summary>
            /// Component InstallationDate data.
            /// </summary>
            InstallationDate = 33,

            /// <summary>
            /// Component Length data.
            /// </summary>
            Length = 34,

            /// <summary>
            /// Component Serial Number data.
            /// </summary>
            SerialNumber = 35,

            /// <summary>
            /// Component Tag Number data.
            /// </summary>
            TagNumber = 36,

            /// <summary>
            /// Component Warranty Start date.
            /// </summary>
            WarrantyStartDate = 37,

            #endregion Component

            #region InfoValues

            /// <summary>
            /// Project AreaMeasurement data.
            /// </summary>
            AreaMeasurement = 38,

            /// <summary>
            /// Project Area Units data.
            /// </summary>
            AreaUnits = 39,

            /// <summary>
            /// Project Currency Unit data.
            /// </summary>
            CurrencyUnit = 40,

            /// <summary>
            /// Project Linear Units data.
            /// </summary>
            LinearUnits = 41,

            /// <summary>
            /// Project Phase data.
            /// </summary>
            Phase = 42,

            /// <summary>
            /// Project Description data.
            /// </summary>
            ProjectDescription = 43,

            /// <summary>
            /// Project SiteDescription data.
            /// </summary>
            SiteDescription = 44,

            /// <summary>
            /// Project SiteName data.
            /// </summary>
            SiteName = 45,

            /// <summary>
            /// Project VolumeUnits data.
            /// </summary>
            VolumeUnits = 46,

            #endregion InfoValues

            #region Space Attributes

            /// <summary>
            /// Space Height data.
            /// </summary>
            Height = 47,

            /// <summary>
            /// Space RoomTag data.
            /// </summary>
            RoomTag = 48,

            /// <summary>
            /// Space UsableHeight data.
            /// </summary>
            UsableHeight = 49,

            #endregion Space Attributes

            #region Type Attributes

            /// <summary>
            /// Type AccessibilityPerformance data.
            /// </summary>
            AccessibilityPerformance = 50,

            /// <summary>
            /// Type AssetType data.
            /// </summary>
            AssetType = 51,

            /// <summary>
            /// Type CodePerformance data.
            /// </summary>
            CodePerformance = 52,

            /// <summary>
            /// Type Color data.
            /// </summary>
            Color = 53,

            /// <summary>
            /// Type Constituents data.
            /// </summary>
            Constituents = 54,

            /// <summary>
            /// Type DurationUnit data.
            /// </summary>
            DurationUnit = 55,

            /// <summary>
            /// Type ExpectedLife data.
            /// </summary>
            ExpectedLife = 56,

            /// <summary>
            /// Type Features data.
            /// </summary>
            Features = 57,

            /// <summary>
            /// Type Finish data.
            /// </summary>
            Finish = 58,

            /// <summary>
            /// Type Grade data.
            /// </summary>
            Grade = 59,

            /// <summary>
            /// Type Material data.
            /// </summary>
            Material = 60,

            /// <summary>
            /// Type ModelReference data.
            /// </summary>
            ModelReference = 61,

            /// <summary>
            /// Type NominalHeight data.
            /// </summary>
            NominalHeight = 62,

            /// <summary>
            /// Type NominalLength data.
            /// </summary>
            NominalLength = 63,

            /// <summary>
            /// Type NominalWidth data.
            /// </summary>
            NominalWidth = 64,

            /// <summary>
            /// Type Shape data.
            /// </summary>
            Shape = 65,

            /// <summary>
            /// Type Size data.
            /// </summary>
            Size = 66,

            /// <summary>
            /// Type SustainabilityPerformance data.
            /// </summary>
            SustainabilityPerformance = 67,

            /// <summary>
            /// Type WarrantyDescription data.
            /// </summary>
            WarrantyDescription = 68,

            /// <summary>
            /// Type Warranty Duration - Labor data.
            /// </summary>
            WarrantyDurationLabor = 69,

            /// <summary>
            /// Type WarrantyDurationParts data.
            /// </summary>
            WarrantyDurationParts = 70,

            /// <summary>
            /// Type WarrantyDurationUnit data.
            /// </summary>
            WarrantyDurationUnit = 71,

            /// <summary>
            /// Type WarrantyGuarantorLabor data.
            /// </summary>
            WarrantyGuarantorLabor = 72,

            /// <summary>
            /// Type WarrantyGuarantorParts data.
            /// </summary>
            WarrantyGuarantorParts = 73,

            #endregion Type Attributes

            /// <summary>
            /// Sheet name.
            /// </summary>
            SheetName = 74,

            /// <summary>
            /// Row name.
            /// </summary>
            RowName = 75,

            /// <summary>
            /// External System.
            /// </summary>
            ExtSystem = 76,

            /// <summary>
            /// External Object.
            /// </summary>
            ExtObject = 77,

            /// <summary>
            /// ElevationalRotation.
            /// </summary>
            ElevationalRotation = 78,

            /// <summary>
            /// YawRotation.
            /// </summary>
            YawRotation = 79,

            /// <summary>
            /// Coordinate X.
            /// </summary>
            CoordinateXAxis = 80,

            /// <summary>
            /// Coordinate Y.
            /// </summary>
            CoordinateYAxis = 81,

            /// <summary>
            /// Coordinate Z.
            /// </summary>
            CoordinateZAxis = 82,

            /// <summary>
            /// Clockwise Rotation.
            /// </summary>
            ClockwiseRotation = 83,

            /// <summary>
            /// Attribute Value.
            /// </summary>
            Value = 84,

            /// <summary>
            /// Attribute Unit.
            /// </summary>
            Unit = 85,

            /// <summary>
            /// Extension Allowed Values.
            /// </summary>
            AllowedValues = 86,

            /// <summary>
            /// These External names pair with the Ext swap in GetColumnType. For example, a header
            /// "ExtFacilityIdentifier" resolves to ExternalFacilityIdentifier.
            /// </summary>
            ExternalProjectObject = 87,
            ExternalProjectIdentifier = 88,
            ExternalSiteObject = 89,
            ExternalSiteIdentifier = 90,
            ExternalFacilityObject = 91,
            ExternalFacilityIdentifier = 92,

            /// <summary>
            /// Because this member exists, the header "FloorName" is matched by exact name in
            /// GetColumnType before its switch is reached.
            /// </summary>
            FloorName = 93,

            /// <summary>
            /// Headers that match these names exactly resolve to these members through the
            /// exact-name lookup in GetColumnType.
            /// </summary>
            ComponentNames = 94,
            TypeName = 95,

            SpaceNames = 96
        }

        /// <summary>
        /// COBie option enum.
        /// </summary>
        public enum CurrencyUnit
        {
            /// <summary>
            /// Default.
            /// </summary>
            Default = 0,

            /// <summary>
            /// Dollar.
            /// </summary>
            Dollar = 1,

            /// <summary>
            /// Euro.
            /// </summary>
            Euro = 2,

            /// <summary>
            /// Pound.
            /// </summary>
            Pound = 3
        }

        /// <summary>
        /// The datatypes of COBie attributes.
        /// </summary>
        public enum DataTypes
        {
            /// <summary>
            /// Unknown.
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// Yes No.
            /// </summary>
            YesNo = 1,

            /// <summary>
            /// Text.
            /// </summary>
            Text = 2
        }

        /// <summary>
        /// Enum described Extension Terms, likely to be depricated.
        /// </summary>
        public enum FieldSettings
        {
            /// <summary>
            /// Blank.
            /// </summary>
            Blank = 0,

            /// <summary>
            /// All.
            /// </summary>
            All = 1,

            /// <summary>
            /// None.
            /// </summary>
            None = 2
        }

        /// <summary>
        /// Application IDStyle.
        /// </summary>
        public enum Hierarchy
        {
            /// <summary>
            /// Instance.
            /// </summary>
            Instance = 0,

            /// <summary>
            /// Type.
            /// </summary>
            Type = 1,

            /// <summary>
            /// Both.
            /// </summary>
            Both = 2
        }

        /// <summary>
        /// Application IDStyle.
        /// </summary>
        public enum IDStyle
        {
            /// <summary>
            /// Uses the Revit generator.
            /// </summary>
            RevitId = 0,

            /// <summary>
            /// Uses a global identifier.
            /// </summary>
            GlobalId = 1,

            /// <summary>
            /// Uses the defined maps.
            /// </summary>
            Mapped = 2
        }

        /// <summary>
        /// Extension Import behavior.
        /// </summary>
        public enum ImportMode
        {
            /// <summary>
            /// Ignoring does not attempt a merge.
            /// </summary>
            Replace = 0,

            /// <summary>
            /// Additive does not replace rows, often used with IgnoreExisting.
            /// </summary>
            AddIgnore = 1,

            /// <summary>
            /// Additive replaces rows..
            /// </summary>
            AddOverwrite = 2,

            /// <summary>
            /// Imports nothing.
            /// </summary>
            Skip = 3
        }

        /// <summary>
        /// COBie optieon.
        /// </summary>
        public enum LinearUnit
        {
            /// <summary>
            /// Default.
            /// </summary>
            Default = 0,

            /// <summary>
            /// Inch.
            /// </summary>
            Inch = 1,

            /// <summary>
            /// Foot.
            /// </summary>
            Foot = 2,

            /// <summary>
            /// Millimeter.
            /// </summary>
            mm = 3,

            /// <summary>
            /// Meter.
            /// </summary>
            meter = 4
        }

        /// <summary>
        /// Determines how multiple values from a field are accounted for in a write to extension.
        /// </summary>
        public enum ListOptions
        {
            /// <summary>
            /// Provides a comma seperated list of values.
            /// </summary>
            AsDelimitedList = 0,

            /// <summary>
            /// Provides a line feed seperated list of unique values.
            /// </summary>
            AsUniqueLines = 1
        }

        /// <summary>
        /// COBie stanadars.
        /// </summary>
        public enum MeasurementStandards
        {
            /// <summary>
            /// RevitDefault.
            /// </summary>
            RevitDefault = 0,

            /// <summary>
            /// ASTM.
            /// </summary>
            ASTM = 1,

            /// <summary>
            /// BOMA Gross.
            /// </summary>
            BOMAGross = 2,

            /// <summary>
            /// BOMA Industrial.
            /// </summary>
            BOMAIndustrial = 3,

            /// <summary>
            /// BOMA Mixed.
            /// </summary>
            BOMAMixed = 4,

            /// <summary>
            /// BOMA MUResidential.
            /// </summary>
            BOMAmuResidential = 5,

            /// <summary>
            /// BOMA Office.
            /// </summary>
            BOMAOffice = 6,

            /// <summary>
            /// BOMA Retail.
            /// </summary>
            BOMARetail = 7,

            /// <summary>
            /// GWCAR.
            /// </summary>
            GWCAR = 8,

            /// <summary>
            /// IFMA.
            /// </summary>
            IFMA = 9,

            /// <summary>
            /// Other.
            /// </summary>
            Other = 10
        }

        /// <summary>
        /// Properties used for naming fields.
        /// </summary>
        public enum NameFields
        {
            // Not a standard NameField but can be used.

            /// <summary>
            /// Not specified.
            /// </summary>
            NA = 0,

            /// <summary>
            /// ElementIds.
            /// </summary>
            ElementId = 1,

            /// <summary>
            /// Global ID.
            /// </summary>
            GUID = 2,

            /// <summary>
            /// Category.
            /// </summary>
            RevitCategory = 3,

            /// <summary>
            /// Manually entered field.
            /// </summary>
            Manual = 4,

            /// <summary>
            /// Custom.
            /// </summary>
            Custom = 5,

            // General
            /// <summary>
            /// Number.
            /// </summary>
            Number = 101,

            /// <summary>
            /// Name.
            /// </summary>
            Name = 102,

            /// <summary>
            /// Level.
            /// </summary>
            Level = 103,

            // Component
            /// <summary>
            /// Family.
            /// </summary>
            Family = 201,

            /// <summary>
            /// Type.
            /// </summary>
            Type = 202,

            /// <summary>
            /// TypeMark.
            /// </summary>
            TypeMark = 203,

            /// <summary>
            /// TypeDescription.
            /// </summary>
            TypeDescription = 204,

            // System
            /// <summary>
            /// SystemName.
            /// </summary>
            SystemName = 301,

            /// <summary>
            /// SystemClassification.
            /// </summary>
            SystemClassification = 302,

            /// <summary>
            /// SystemType.
            /// </summary>
            SystemType = 303,

            // Type
            /// <summary>
            /// Mark.
            /// </summary>
            Mark = 401,

            // Used by the naming and family setup code
            ParameterCategory = 501,
            UniqueID = 502,
            FamilySymbolFamily = 503,
            ElementUniqueID = 504,
            Text = 505,
            SpaceDescription = 506,
            SpaceName = 507,
            SpaceNumber = 508,
            CategoryName = 509,
            TypeName = 510,
            TypeClassification = 511,
            ByParameter = 512,
            FilenameNoExt = 513,
            FixedText = 514,
            FamilyCategory = 515,
            FamilyName = 516,
            FamilyType = 517,
            FamilyTypeMark = 518,
            FamilyTag = 519,
            FamilyParameter = 520,
            Null = 521
        }

        /// <summary>
        /// Types of naming options.
        /// </summary>
        public enum NamingTypes
        {
            /// <summary>
            /// Spaces.
            /// </summary>
            Spaces = 0,

            /// <summary>
            /// Types.
            /// </summary>
            Types = 1,

            /// <summary>
            /// Systems.
            /// </summary>
            Systems = 2,

            /// <summary>
            /// Components.
            /// </summary>
            Components = 3
        }

        /// <summary>
        /// Name used to distinguish used parameters.
        /// </summary>
        public enum ParameterSystems
        {
            /// <summary>
            /// Used for extensions parameters.
            /// </summary>
            Extension = 0,

            /// <summary>
            /// Used for the toolkit parameters.
            /// </summary>
            Toolkit = 1,

            /// <summary>
            /// Custom Parameter Set.
            /// </summary>
            Custom = 2
        }

        /// <summary>
        /// Name assigned to distinguish the choice of types.
        /// </summary>
        public enum ParameterTypes
        {
            /// <summary>
            /// Type.
            /// </summary>
            Type = 0,

            /// <summary>
            /// Instance.
            /// </summary>
            Instance = 1
        }

        /// <summary>
        /// COBie Priority.
        /// </summary>
        public enum PriorityOptions
        {
            /// <summary>
            /// Uniformat.
            /// </summary>
            AssemblyCode_Uniformat = 0,

            /// <summary>
            /// UniformatCM.
            /// </summary>
            StandardizedDataUniformat = 1,

            /// <summary>
            /// StandardizedDataOC21.
            /// </summary>
            StandardizedDataOC21 = 2,

            /// <summary>
            /// StandardizedDataMasterformat.
            /// </summary>
            StandardizedDataMasterformat = 3,

            /// <summary>
            /// StandardizedDataOC22.
            /// </summary>
            StandardizedDataOC22 = 4,

            /// <summary>
            /// OmniClass.
            /// </summary>
            OmniClass = 5,

            /// <summary>
            /// StandardizedDataOC23.
            /// </summary>
            StandardizedDataOC23 = 6,

            /// <summary>
            /// UniclassPr.
            /// </summary>
            UniclassPr = 7,

            /// <summary>
            /// UniclassEf.
            /// </summary>
            UniclassEf = 8,

            /// <summary>
            /// Keynote.
            /// </summary>
            Keynote = 9,

            /// <summary>
            /// NA.
            /// </summary>
            NA = 10
        }

        /// <summary>
        /// Used to manage selection of rooms, spaces, or both.
        /// </summary>
        public enum RoomOption
        {
            /// <summary>
            /// All spaces.
            /// </summary>
            All = 0,

            /// <summary>
            /// Rooms.
            /// </summary>
            Rooms = 1,

            /// <summary>
            /// Spaces.
            /// </summary>
            Spaces = 2
        }

        /// <summary>
        /// Used to mark a single space type.
        /// </summary>
        public enum RoomOptionTypes
        {
            /// <summary>
            /// Rooms.
            /// </summary>
            Room = 0,

            /// <summary>
            /// Spaces.
            /// </summary>
            Space = 1
        }

        /// <summary>
        /// Enum of schedule types.
        /// </summary>
        public enum ScheduleTypes
        {
            /// <summary>
            /// Floor.
            /// </summary>
            Floor = 0,
            Component = 1,
            Doors = 2,
            Windows = 3,

            /// <summary>
            /// Rooms.
            /// </summary>
            Rooms = 4,

            /// <summary>
            /// Spaces.
            /// </summary>
            Spaces = 5,
            Ducts = 6,
            Pipes = 7,
            Circuits = 8,
            SwitchSystems = 9,
            Types = 10
        }

        /// <summary>
        /// COBie predefined options for naming systems, others might be added in the future.
        /// </summary>
        public enum SystemCategoryOptions
        {
            /// <summary>
            /// OmniClass 21.
            /// </summary>
            CMOmniClass21 = 0,

            /// <summary>
            /// Uniformat II.
            /// </summary>
            CMUniFormat = 1,

            /// <summary>
            /// Uniclass Ss.
            /// </summary>
            CMUniclassSs = 2,

            /// <summary>
            /// Leave system category blank.
            /// </summary>
            LeaveBlank = 3
        }

        /// <summary>
        /// Terms used in COBie unit definitions.
        /// </summary>
        public enum UnitTypes
        {
            /// <summary>
            /// COBie linear units.
            /// </summary>
            Linear = 0,

            /// <summary>
            /// COBie area units.
            /// </summary>
            Area = 1,

            /// <summary>
            /// COBie volume units.
            /// </summary>
            Volume = 2,

            /// <summary>
            /// COBie currency units.
            /// </summary>
            Currency = 3
        }

        /// <summary>
        /// The volume unit options.
        /// </summary>
        public enum VolumeUnit
        {
            /// <summary>
            /// Default.
            /// </summary>
            Default = 0,

            /// <summary>
            /// Cubic foot.
            /// </summary>
            CubicFeet = 1,

            /// <summary>
            /// Cubic meter.
            /// </summary>
            CubicMeter = 2
        }

        #endregion Enums
    }
}
