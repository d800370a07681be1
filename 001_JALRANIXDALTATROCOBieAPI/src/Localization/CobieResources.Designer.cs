namespace JALRANIX.DALTATRO.COBie.API.Localization {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CobieResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal CobieResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JALRANIX.DALTATRO.COBie.API.Localization.CobieResources", typeof(CobieResources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string ColumnName_AccessibilityPerformance {
            get { return ResourceManager.GetString("ColumnName_AccessibilityPerformance", resourceCulture); }
        }

        public static string ColumnName_Area {
            get { return ResourceManager.GetString("ColumnName_Area", resourceCulture); }
        }

        public static string ColumnName_AreaMeasurement {
            get { return ResourceManager.GetString("ColumnName_AreaMeasurement", resourceCulture); }
        }

        public static string ColumnName_AreaUnits {
            get { return ResourceManager.GetString("ColumnName_AreaUnits", resourceCulture); }
        }

        public static string ColumnName_AssetIdentifier {
            get { return ResourceManager.GetString("ColumnName_AssetIdentifier", resourceCulture); }
        }

        public static string ColumnName_AssetType {
            get { return ResourceManager.GetString("ColumnName_AssetType", resourceCulture); }
        }

        public static string ColumnName_BarCode {
            get { return ResourceManager.GetString("ColumnName_BarCode", resourceCulture); }
        }

        public static string ColumnName_Category {
            get { return ResourceManager.GetString("ColumnName_Category", resourceCulture); }
        }

        public static string ColumnName_CodePerformance {
            get { return ResourceManager.GetString("ColumnName_CodePerformance", resourceCulture); }
        }

        public static string ColumnName_Color {
            get { return ResourceManager.GetString("ColumnName_Color", resourceCulture); }
        }

        public static string ColumnName_Company {
            get { return ResourceManager.GetString("ColumnName_Company", resourceCulture); }
        }

        public static string ColumnName_Consituents {
            get { return ResourceManager.GetString("ColumnName_Consituents", resourceCulture); }
        }

        public static string ColumnName_Country {
            get { return ResourceManager.GetString("ColumnName_Country", resourceCulture); }
        }

        public static string ColumnName_CratedBy {
            get { return ResourceManager.GetString("ColumnName_CratedBy", resourceCulture); }
        }

        public static string ColumnName_CreatedOn {
            get { return ResourceManager.GetString("ColumnName_CreatedOn", resourceCulture); }
        }

        public static string ColumnName_CurrencyUnit {
            get { return ResourceManager.GetString("ColumnName_CurrencyUnit", resourceCulture); }
        }

        public static string ColumnName_Department {
            get { return ResourceManager.GetString("ColumnName_Department", resourceCulture); }
        }

        public static string ColumnName_Description {
            get { return ResourceManager.GetString("ColumnName_Description", resourceCulture); }
        }

        public static string ColumnName_DurationUnit {
            get { return ResourceManager.GetString("ColumnName_DurationUnit", resourceCulture); }
        }

        public static string ColumnName_Elevation {
            get { return ResourceManager.GetString("ColumnName_Elevation", resourceCulture); }
        }

        public static string ColumnName_Email {
            get { return ResourceManager.GetString("ColumnName_Email", resourceCulture); }
        }

        public static string ColumnName_ExpectedLife {
            get { return ResourceManager.GetString("ColumnName_ExpectedLife", resourceCulture); }
        }

        public static string ColumnName_ExternalId {
            get { return ResourceManager.GetString("ColumnName_ExternalId", resourceCulture); }
        }

        public static string ColumnName_Features {
            get { return ResourceManager.GetString("ColumnName_Features", resourceCulture); }
        }

        public static string ColumnName_Finish {
            get { return ResourceManager.GetString("ColumnName_Finish", resourceCulture); }
        }

        public static string ColumnName_FirstName {
            get { return ResourceManager.GetString("ColumnName_FirstName", resourceCulture); }
        }

        public static string ColumnName_Floor {
            get { return ResourceManager.GetString("ColumnName_Floor", resourceCulture); }
        }

        public static string ColumnName_Grade {
            get { return ResourceManager.GetString("ColumnName_Grade", resourceCulture); }
        }

        public static string ColumnName_GrossArea {
            get { return ResourceManager.GetString("ColumnName_GrossArea", resourceCulture); }
        }

        public static string ColumnName_Height {
            get { return ResourceManager.GetString("ColumnName_Height", resourceCulture); }
        }

        public static string ColumnName_InstallationDate {
            get { return ResourceManager.GetString("ColumnName_InstallationDate", resourceCulture); }
        }

        public static string ColumnName_LastName {
            get { return ResourceManager.GetString("ColumnName_LastName", resourceCulture); }
        }

        public static string ColumnName_Length {
            get { return ResourceManager.GetString("ColumnName_Length", resourceCulture); }
        }

        public static string ColumnName_LinearUnits {
            get { return ResourceManager.GetString("ColumnName_LinearUnits", resourceCulture); }
        }

        public static string ColumnName_Manufacturer {
            get { return ResourceManager.GetString("ColumnName_Manufacturer", resourceCulture); }
        }

        public static string ColumnName_Material {
            get { return ResourceManager.GetString("ColumnName_Material", resourceCulture); }
        }

        public static string ColumnName_ModelNumber {
            get { return ResourceManager.GetString("ColumnName_ModelNumber", resourceCulture); }
        }

        public static string ColumnName_ModelReference {
            get { return ResourceManager.GetString("ColumnName_ModelReference", resourceCulture); }
        }

        public static string ColumnName_Name {
            get { return ResourceManager.GetString("ColumnName_Name", resourceCulture); }
        }

        public static string ColumnName_NetArea {
            get { return ResourceManager.GetString("ColumnName_NetArea", resourceCulture); }
        }

        public static string ColumnName_NominalHeight {
            get { return ResourceManager.GetString("ColumnName_NominalHeight", resourceCulture); }
        }

        public static string ColumnName_NominalLength {
            get { return ResourceManager.GetString("ColumnName_NominalLength", resourceCulture); }
        }

        public static string ColumnName_NominalWidth {
            get { return ResourceManager.GetString("ColumnName_NominalWidth", resourceCulture); }
        }

        public static string ColumnName_OrganizationCode {
            get { return ResourceManager.GetString("ColumnName_OrganizationCode", resourceCulture); }
        }

        public static string ColumnName_Phase {
            get { return ResourceManager.GetString("ColumnName_Phase", resourceCulture); }
        }

        public static string ColumnName_Phone {
            get { return ResourceManager.GetString("ColumnName_Phone", resourceCulture); }
        }

        public static string ColumnName_PoBox {
            get { return ResourceManager.GetString("ColumnName_PoBox", resourceCulture); }
        }

        public static string ColumnName_ProjectDescription {
            get { return ResourceManager.GetString("ColumnName_ProjectDescription", resourceCulture); }
        }

        public static string ColumnName_ProjectName {
            get { return ResourceManager.GetString("ColumnName_ProjectName", resourceCulture); }
        }

        public static string ColumnName_ReplacementCost {
            get { return ResourceManager.GetString("ColumnName_ReplacementCost", resourceCulture); }
        }

        public static string ColumnName_RoomTag {
            get { return ResourceManager.GetString("ColumnName_RoomTag", resourceCulture); }
        }

        public static string ColumnName_SerialNumber {
            get { return ResourceManager.GetString("ColumnName_SerialNumber", resourceCulture); }
        }

        public static string ColumnName_Shape {
            get { return ResourceManager.GetString("ColumnName_Shape", resourceCulture); }
        }

        public static string ColumnName_SiteDescription {
            get { return ResourceManager.GetString("ColumnName_SiteDescription", resourceCulture); }
        }

        public static string ColumnName_SiteName {
            get { return ResourceManager.GetString("ColumnName_SiteName", resourceCulture); }
        }

        public static string ColumnName_Size {
            get { return ResourceManager.GetString("ColumnName_Size", resourceCulture); }
        }

        public static string ColumnName_Space {
            get { return ResourceManager.GetString("ColumnName_Space", resourceCulture); }
        }

        public static string ColumnName_State {
            get { return ResourceManager.GetString("ColumnName_State", resourceCulture); }
        }

        public static string ColumnName_Street {
            get { return ResourceManager.GetString("ColumnName_Street", resourceCulture); }
        }

        public static string ColumnName_SustainabilityPerformance {
            get { return ResourceManager.GetString("ColumnName_SustainabilityPerformance", resourceCulture); }
        }

        public static string ColumnName_TagNumber {
            get { return ResourceManager.GetString("ColumnName_TagNumber", resourceCulture); }
        }

        public static string ColumnName_Town {
            get { return ResourceManager.GetString("ColumnName_Town", resourceCulture); }
        }

        public static string ColumnName_UsableHeight {
            get { return ResourceManager.GetString("ColumnName_UsableHeight", resourceCulture); }
        }

        public static string ColumnName_VolumeUnits {
            get { return ResourceManager.GetString("ColumnName_VolumeUnits", resourceCulture); }
        }

        public static string ColumnName_WarrantyDescription {
            get { return ResourceManager.GetString("ColumnName_WarrantyDescription", resourceCulture); }
        }

        public static string ColumnName_WarrantyDurationLabor {
            get { return ResourceManager.GetString("ColumnName_WarrantyDurationLabor", resourceCulture); }
        }

        public static string ColumnName_WarrantyDurationParts {
            get { return ResourceManager.GetString("ColumnName_WarrantyDurationParts", resourceCulture); }
        }

        public static string ColumnName_WarrantyDurationUnit {
            get { return ResourceManager.GetString("ColumnName_WarrantyDurationUnit", resourceCulture); }
        }

        public static string ColumnName_WarrantyGuarantorLabor {
            get { return ResourceManager.GetString("ColumnName_WarrantyGuarantorLabor", resourceCulture); }
        }

        public static string ColumnName_WarrantyGuarantorParts {
            get { return ResourceManager.GetString("ColumnName_WarrantyGuarantorParts", resourceCulture); }
        }

        public static string ColumnName_WarrantyStartDate {
            get { return ResourceManager.GetString("ColumnName_WarrantyStartDate", resourceCulture); }
        }

        public static string ColumnName_Zip {
            get { return ResourceManager.GetString("ColumnName_Zip", resourceCulture); }
        }

        public static string DefaultText_EnterParameterName {
            get { return ResourceManager.GetString("DefaultText_EnterParameterName", resourceCulture); }
        }

        public static string DefaultText_EnterText {
            get { return ResourceManager.GetString("DefaultText_EnterText", resourceCulture); }
        }

        public static string DefaultText_NA {
            get { return ResourceManager.GetString("DefaultText_NA", resourceCulture); }
        }

        public static string DefaultText_NotUsed {
            get { return ResourceManager.GetString("DefaultText_NotUsed", resourceCulture); }
        }

        public static string DefaultText_Unplaced {
            get { return ResourceManager.GetString("DefaultText_Unplaced", resourceCulture); }
        }

        public static string ErrorText_CategoriesNotFound {
            get { return ResourceManager.GetString("ErrorText_CategoriesNotFound", resourceCulture); }
        }

        public static string Error_ParameterBindingFailed {
            get { return ResourceManager.GetString("Error_ParameterBindingFailed", resourceCulture); }
        }

        public static string ExtensibleStorage_Zones {
            get { return ResourceManager.GetString("ExtensibleStorage_Zones", resourceCulture); }
        }

        public static string Info_ExportSuccess {
            get { return ResourceManager.GetString("Info_ExportSuccess", resourceCulture); }
        }

        public static string Info_ExportSuccessQuestion {
            get { return ResourceManager.GetString("Info_ExportSuccessQuestion", resourceCulture); }
        }

        public static string Label_All {
            get { return ResourceManager.GetString("Label_All", resourceCulture); }
        }

        public static string Label_Approved {
            get { return ResourceManager.GetString("Label_Approved", resourceCulture); }
        }

        public static string Label_BoundingBoxCorner_LowerLeft {
            get { return ResourceManager.GetString("Label_BoundingBoxCorner_LowerLeft", resourceCulture); }
        }

        public static string Label_BoundingBoxCorner_UpperRight {
            get { return ResourceManager.GetString("Label_BoundingBoxCorner_UpperRight", resourceCulture); }
        }

        public static string Label_BoundingBoxTag_LowerLeft {
            get { return ResourceManager.GetString("Label_BoundingBoxTag_LowerLeft", resourceCulture); }
        }

        public static string Label_BoundingBoxTag_UpperRight {
            get { return ResourceManager.GetString("Label_BoundingBoxTag_UpperRight", resourceCulture); }
        }

        public static string Label_BrowseFileTitle {
            get { return ResourceManager.GetString("Label_BrowseFileTitle", resourceCulture); }
        }

        public static string Label_COBie {
            get { return ResourceManager.GetString("Label_COBie", resourceCulture); }
        }

        public static string Label_Contacts {
            get { return ResourceManager.GetString("Label_Contacts", resourceCulture); }
        }

        public static string Label_ContactsTooltip {
            get { return ResourceManager.GetString("Label_ContactsTooltip", resourceCulture); }
        }

        public static string Label_CreateSpreadsheetRibbon {
            get { return ResourceManager.GetString("Label_CreateSpreadsheetRibbon", resourceCulture); }
        }

        public static string Label_CreateSpreadsheetRibbonTooltip {
            get { return ResourceManager.GetString("Label_CreateSpreadsheetRibbonTooltip", resourceCulture); }
        }

        public static string Label_Custom {
            get { return ResourceManager.GetString("Label_Custom", resourceCulture); }
        }

        public static string Label_DataType_Text {
            get { return ResourceManager.GetString("Label_DataType_Text", resourceCulture); }
        }

        public static string Label_DataType_YesNo {
            get { return ResourceManager.GetString("Label_DataType_YesNo", resourceCulture); }
        }

        public static string Label_Export {
            get { return ResourceManager.GetString("Label_Export", resourceCulture); }
        }

        public static string Label_ExportTooltip {
            get { return ResourceManager.GetString("Label_ExportTooltip", resourceCulture); }
        }

        public static string Label_FamilyFolderBrowseTitle {
            get { return ResourceManager.GetString("Label_FamilyFolderBrowseTitle", resourceCulture); }
        }

        public static string Label_Import {
            get { return ResourceManager.GetString("Label_Import", resourceCulture); }
        }

        public static string Label_ImportModes_MergeIgnore {
            get { return ResourceManager.GetString("Label_ImportModes_MergeIgnore", resourceCulture); }
        }

        public static string Label_ImportModes_MergeOverwrite {
            get { return ResourceManager.GetString("Label_ImportModes_MergeOverwrite", resourceCulture); }
        }

        public static string Label_ImportModes_Replace {
            get { return ResourceManager.GetString("Label_ImportModes_Replace", resourceCulture); }
        }

        public static string Label_Import_Tooltip {
            get { return ResourceManager.GetString("Label_Import_Tooltip", resourceCulture); }
        }

        public static string Label_LineEnd_One {
            get { return ResourceManager.GetString("Label_LineEnd_One", resourceCulture); }
        }

        public static string Label_LineEnd_Two {
            get { return ResourceManager.GetString("Label_LineEnd_Two", resourceCulture); }
        }

        public static string Label_LineTag_EndOne {
            get { return ResourceManager.GetString("Label_LineTag_EndOne", resourceCulture); }
        }

        public static string Label_LineTag_EndTwo {
            get { return ResourceManager.GetString("Label_LineTag_EndTwo", resourceCulture); }
        }

        public static string Label_Manual {
            get { return ResourceManager.GetString("Label_Manual", resourceCulture); }
        }

        public static string Label_Mark {
            get { return ResourceManager.GetString("Label_Mark", resourceCulture); }
        }

        public static string Label_Other {
            get { return ResourceManager.GetString("Label_Other", resourceCulture); }
        }

        public static string Label_Placeholder {
            get { return ResourceManager.GetString("Label_Placeholder", resourceCulture); }
        }

        public static string Label_Point {
            get { return ResourceManager.GetString("Label_Point", resourceCulture); }
        }

        public static string Label_PointTag {
            get { return ResourceManager.GetString("Label_PointTag", resourceCulture); }
        }

        public static string Label_Priority_CmMasterformat {
            get { return ResourceManager.GetString("Label_Priority_CmMasterformat", resourceCulture); }
        }

        public static string Label_Priority_CmOc21 {
            get { return ResourceManager.GetString("Label_Priority_CmOc21", resourceCulture); }
        }

        public static string Label_Priority_CmOc22 {
            get { return ResourceManager.GetString("Label_Priority_CmOc22", resourceCulture); }
        }

        public static string Label_Priority_CmOc23 {
            get { return ResourceManager.GetString("Label_Priority_CmOc23", resourceCulture); }
        }

        public static string Label_Priority_CmUniclassEf {
            get { return ResourceManager.GetString("Label_Priority_CmUniclassEf", resourceCulture); }
        }

        public static string Label_Priority_CmUniclassPr {
            get { return ResourceManager.GetString("Label_Priority_CmUniclassPr", resourceCulture); }
        }

        public static string Label_Priority_CmUniformat {
            get { return ResourceManager.GetString("Label_Priority_CmUniformat", resourceCulture); }
        }

        public static string Label_Priority_Keynote {
            get { return ResourceManager.GetString("Label_Priority_Keynote", resourceCulture); }
        }

        public static string Label_Priority_RevitOc {
            get { return ResourceManager.GetString("Label_Priority_RevitOc", resourceCulture); }
        }

        public static string Label_Priority_Uniformat {
            get { return ResourceManager.GetString("Label_Priority_Uniformat", resourceCulture); }
        }

        public static string Label_RevitCategory {
            get { return ResourceManager.GetString("Label_RevitCategory", resourceCulture); }
        }

        public static string Label_Select {
            get { return ResourceManager.GetString("Label_Select", resourceCulture); }
        }

        public static string Label_SelectTooltip {
            get { return ResourceManager.GetString("Label_SelectTooltip", resourceCulture); }
        }

        public static string Label_SetupProject {
            get { return ResourceManager.GetString("Label_SetupProject", resourceCulture); }
        }

        public static string Label_SetupTooltip {
            get { return ResourceManager.GetString("Label_SetupTooltip", resourceCulture); }
        }

        public static string Label_SystemCategory_Blank {
            get { return ResourceManager.GetString("Label_SystemCategory_Blank", resourceCulture); }
        }

        public static string Label_SystemCategory_CmUniclassSs {
            get { return ResourceManager.GetString("Label_SystemCategory_CmUniclassSs", resourceCulture); }
        }

        public static string Label_SystemClassification {
            get { return ResourceManager.GetString("Label_SystemClassification", resourceCulture); }
        }

        public static string Label_SystemName {
            get { return ResourceManager.GetString("Label_SystemName", resourceCulture); }
        }

        public static string Label_SystemType {
            get { return ResourceManager.GetString("Label_SystemType", resourceCulture); }
        }

        public static string Label_TypeDescription {
            get { return ResourceManager.GetString("Label_TypeDescription", resourceCulture); }
        }

        public static string Label_TypeMark {
            get { return ResourceManager.GetString("Label_TypeMark", resourceCulture); }
        }

        public static string Label_Unit_Area_SqFt {
            get { return ResourceManager.GetString("Label_Unit_Area_SqFt", resourceCulture); }
        }

        public static string Label_Unit_Area_SqKm {
            get { return ResourceManager.GetString("Label_Unit_Area_SqKm", resourceCulture); }
        }

        public static string Label_Unit_Area_SqM {
            get { return ResourceManager.GetString("Label_Unit_Area_SqM", resourceCulture); }
        }

        public static string Label_Unit_Area_SqMile {
            get { return ResourceManager.GetString("Label_Unit_Area_SqMile", resourceCulture); }
        }

        public static string Label_Unit_Currency_Dollar {
            get { return ResourceManager.GetString("Label_Unit_Currency_Dollar", resourceCulture); }
        }

        public static string Label_Unit_Currency_Euro {
            get { return ResourceManager.GetString("Label_Unit_Currency_Euro", resourceCulture); }
        }

        public static string Label_Unit_Currency_Pound {
            get { return ResourceManager.GetString("Label_Unit_Currency_Pound", resourceCulture); }
        }

        public static string Label_Unit_Default {
            get { return ResourceManager.GetString("Label_Unit_Default", resourceCulture); }
        }

        public static string Label_Unit_Linear_Foot {
            get { return ResourceManager.GetString("Label_Unit_Linear_Foot", resourceCulture); }
        }

        public static string Label_Unit_Linear_Inch {
            get { return ResourceManager.GetString("Label_Unit_Linear_Inch", resourceCulture); }
        }

        public static string Label_Unit_Linear_MM {
            get { return ResourceManager.GetString("Label_Unit_Linear_MM", resourceCulture); }
        }

        public static string Label_Unit_Linear_Meter {
            get { return ResourceManager.GetString("Label_Unit_Linear_Meter", resourceCulture); }
        }

        public static string Label_Unit_Linear_Millimeter {
            get { return ResourceManager.GetString("Label_Unit_Linear_Millimeter", resourceCulture); }
        }

        public static string Label_Unit_MeasurementStandard_AstmE1836 {
            get { return ResourceManager.GetString("Label_Unit_MeasurementStandard_AstmE1836", resourceCulture); }
        }

        public static string Label_Unit_MeasurementStandard_BomaGross {
            get { return ResourceManager.GetString("Label_Unit_MeasurementStandard_BomaGross", resourceCulture); }
        }

        public static string Label_Unit_MeasurementStandard_BomaIndistrial {
            get { return ResourceManager.GetString("Label_Unit_MeasurementStandard_BomaIndistrial", resourceCulture); }
        }

        public static string Label_Unit_MeasurementStandard_BomaMixedUse {
            get { return ResourceManager.GetString("Label_Unit_MeasurementStandard_BomaMixedUse", resourceCulture); }
        }

        public static string Label_Unit_MeasurementStandard_BomaMultiUnitResidential {
            get { return ResourceManager.GetString("Label_Unit_MeasurementStandard_BomaMultiUnitResidential", resourceCulture); }
        }

        public static string Label_Unit_MeasurementStandard_BomaOffice {
            get { return ResourceManager.GetString("Label_Unit_MeasurementStandard_BomaOffice", resourceCulture); }
        }

        public static string Label_Unit_MeasurementStandard_BomaRetail {
            get { return ResourceManager.GetString("Label_Unit_MeasurementStandard_BomaRetail", resourceCulture); }
        }

        public static string Label_Unit_MeasurementStandard_Gwcar {
            get { return ResourceManager.GetString("Label_Unit_MeasurementStandard_Gwcar", resourceCulture); }
        }

        public static string Label_Unit_MeasurementStandard_IfmaE1836 {
            get { return ResourceManager.GetString("Label_Unit_MeasurementStandard_IfmaE1836", resourceCulture); }
        }

        public static string Label_Unit_MeasurementStandard_RevitDefault {
            get { return ResourceManager.GetString("Label_Unit_MeasurementStandard_RevitDefault", resourceCulture); }
        }

        public static string Label_Unit_Volume_CuFt {
            get { return ResourceManager.GetString("Label_Unit_Volume_CuFt", resourceCulture); }
        }

        public static string Label_Unit_Volume_CuMeter {
            get { return ResourceManager.GetString("Label_Unit_Volume_CuMeter", resourceCulture); }
        }

        public static string Label_UpdateTooltip {
            get { return ResourceManager.GetString("Label_UpdateTooltip", resourceCulture); }
        }

        public static string Label_Zones {
            get { return ResourceManager.GetString("Label_Zones", resourceCulture); }
        }

        public static string Label_ZonesTooltip {
            get { return ResourceManager.GetString("Label_ZonesTooltip", resourceCulture); }
        }

        public static string ProgressSteps_CreateSchedules {
            get { return ResourceManager.GetString("ProgressSteps_CreateSchedules", resourceCulture); }
        }

        public static string ProgressSteps_FillingComponent {
            get { return ResourceManager.GetString("ProgressSteps_FillingComponent", resourceCulture); }
        }

        public static string ProgressSteps_FillingContacts {
            get { return ResourceManager.GetString("ProgressSteps_FillingContacts", resourceCulture); }
        }

        public static string ProgressSteps_FillingFacility {
            get { return ResourceManager.GetString("ProgressSteps_FillingFacility", resourceCulture); }
        }

        public static string ProgressSteps_FillingFloor {
            get { return ResourceManager.GetString("ProgressSteps_FillingFloor", resourceCulture); }
        }

        public static string ProgressSteps_FillingSpace {
            get { return ResourceManager.GetString("ProgressSteps_FillingSpace", resourceCulture); }
        }

        public static string ProgressSteps_FillingSystem {
            get { return ResourceManager.GetString("ProgressSteps_FillingSystem", resourceCulture); }
        }

        public static string ProgressSteps_FillingType {
            get { return ResourceManager.GetString("ProgressSteps_FillingType", resourceCulture); }
        }

        public static string ProgressSteps_FillingZone {
            get { return ResourceManager.GetString("ProgressSteps_FillingZone", resourceCulture); }
        }

        public static string ProgressSteps_GatheringData {
            get { return ResourceManager.GetString("ProgressSteps_GatheringData", resourceCulture); }
        }

        public static string ProgressSteps_ImportSchedules {
            get { return ResourceManager.GetString("ProgressSteps_ImportSchedules", resourceCulture); }
        }

        public static string ProgressSteps_SettingField {
            get { return ResourceManager.GetString("ProgressSteps_SettingField", resourceCulture); }
        }

        public static string ProgressSteps_SettingInstances {
            get { return ResourceManager.GetString("ProgressSteps_SettingInstances", resourceCulture); }
        }

        public static string ProgressSteps_SettingTypes {
            get { return ResourceManager.GetString("ProgressSteps_SettingTypes", resourceCulture); }
        }

        public static string ProgressSteps_SettingUnitParameters {
            get { return ResourceManager.GetString("ProgressSteps_SettingUnitParameters", resourceCulture); }
        }

        public static string SheetName_Attribute {
            get { return ResourceManager.GetString("SheetName_Attribute", resourceCulture); }
        }

        public static string SheetName_Component {
            get { return ResourceManager.GetString("SheetName_Component", resourceCulture); }
        }

        public static string SheetName_Contact {
            get { return ResourceManager.GetString("SheetName_Contact", resourceCulture); }
        }

        public static string SheetName_Coordinate {
            get { return ResourceManager.GetString("SheetName_Coordinate", resourceCulture); }
        }

        public static string SheetName_Facility {
            get { return ResourceManager.GetString("SheetName_Facility", resourceCulture); }
        }

        public static string SheetName_Floor {
            get { return ResourceManager.GetString("SheetName_Floor", resourceCulture); }
        }

        public static string SheetName_Space {
            get { return ResourceManager.GetString("SheetName_Space", resourceCulture); }
        }

        public static string SheetName_System {
            get { return ResourceManager.GetString("SheetName_System", resourceCulture); }
        }

        public static string SheetName_Type {
            get { return ResourceManager.GetString("SheetName_Type", resourceCulture); }
        }

        public static string SheetName_Zone {
            get { return ResourceManager.GetString("SheetName_Zone", resourceCulture); }
        }

        public static string TransactionName_DeleteOldXs {
            get { return ResourceManager.GetString("TransactionName_DeleteOldXs", resourceCulture); }
        }

        public static string TransactionName_InsertParameters {
            get { return ResourceManager.GetString("TransactionName_InsertParameters", resourceCulture); }
        }

        public static string TransactionName_SetParameters {
            get { return ResourceManager.GetString("TransactionName_SetParameters", resourceCulture); }
        }

        public static string TransactionName_SetUnitParameters {
            get { return ResourceManager.GetString("TransactionName_SetUnitParameters", resourceCulture); }
        }

        public static string TransactionName_UpdateParameterBindings {
            get { return ResourceManager.GetString("TransactionName_UpdateParameterBindings", resourceCulture); }
        }

        public static string TransactionName_UpgradeReferences {
            get { return ResourceManager.GetString("TransactionName_UpgradeReferences", resourceCulture); }
        }

        public static string TransactionName_UpgradeSettings {
            get { return ResourceManager.GetString("TransactionName_UpgradeSettings", resourceCulture); }
        }

        public static string TransactionName_UpgradeZones {
            get { return ResourceManager.GetString("TransactionName_UpgradeZones", resourceCulture); }
        }

        public static string Validation_Export_BlankNameZone {
            get { return ResourceManager.GetString("Validation_Export_BlankNameZone", resourceCulture); }
        }

        public static string Validation_Export_ContactBlankEmail {
            get { return ResourceManager.GetString("Validation_Export_ContactBlankEmail", resourceCulture); }
        }

        public static string Validation_Export_EmailDuplication {
            get { return ResourceManager.GetString("Validation_Export_EmailDuplication", resourceCulture); }
        }

        public static string Validation_Export_NameDuplication {
            get { return ResourceManager.GetString("Validation_Export_NameDuplication", resourceCulture); }
        }

        public static string Validation_Export_NameDuplicationZones {
            get { return ResourceManager.GetString("Validation_Export_NameDuplicationZones", resourceCulture); }
        }

        public static string Validation_Export_ParametersNotFound {
            get { return ResourceManager.GetString("Validation_Export_ParametersNotFound", resourceCulture); }
        }

        public static string Validation_Export_RequiredParameterNotSet {
            get { return ResourceManager.GetString("Validation_Export_RequiredParameterNotSet", resourceCulture); }
        }

        public static string Warning_BindFailed {
            get { return ResourceManager.GetString("Warning_BindFailed", resourceCulture); }
        }

        public static string Warning_CategoryInsertFailed {
            get { return ResourceManager.GetString("Warning_CategoryInsertFailed", resourceCulture); }
        }

        public static string Warning_ContactsLoseChanges {
            get { return ResourceManager.GetString("Warning_ContactsLoseChanges", resourceCulture); }
        }

        public static string Warning_ContactsLoseChangesTitle {
            get { return ResourceManager.GetString("Warning_ContactsLoseChangesTitle", resourceCulture); }
        }

        public static string Warning_CopyScheduleFailed {
            get { return ResourceManager.GetString("Warning_CopyScheduleFailed", resourceCulture); }
        }

        public static string Warning_DependentSheetsOnlyText {
            get { return ResourceManager.GetString("Warning_DependentSheetsOnlyText", resourceCulture); }
        }

        public static string Warning_DependentSheetsOnlyTitle {
            get { return ResourceManager.GetString("Warning_DependentSheetsOnlyTitle", resourceCulture); }
        }

        public static string Warning_DocumentInvalid {
            get { return ResourceManager.GetString("Warning_DocumentInvalid", resourceCulture); }
        }

        public static string Warning_DocumentInvalid_Description {
            get { return ResourceManager.GetString("Warning_DocumentInvalid_Description", resourceCulture); }
        }

        public static string Warning_EmptyEmail {
            get { return ResourceManager.GetString("Warning_EmptyEmail", resourceCulture); }
        }

        public static string Warning_ExpandAllSpeed {
            get { return ResourceManager.GetString("Warning_ExpandAllSpeed", resourceCulture); }
        }

        public static string Warning_ExportErrorDescription {
            get { return ResourceManager.GetString("Warning_ExportErrorDescription", resourceCulture); }
        }

        public static string Warning_ExportErrorPrimaryText {
            get { return ResourceManager.GetString("Warning_ExportErrorPrimaryText", resourceCulture); }
        }

        public static string Warning_ExportFailed {
            get { return ResourceManager.GetString("Warning_ExportFailed", resourceCulture); }
        }

        public static string Warning_Export_SheetError {
            get { return ResourceManager.GetString("Warning_Export_SheetError", resourceCulture); }
        }

        public static string Warning_FamilyOpenFailed {
            get { return ResourceManager.GetString("Warning_FamilyOpenFailed", resourceCulture); }
        }

        public static string Warning_FamilyParameterMismatchDouble {
            get { return ResourceManager.GetString("Warning_FamilyParameterMismatchDouble", resourceCulture); }
        }

        public static string Warning_FamilyParameterMismatchString {
            get { return ResourceManager.GetString("Warning_FamilyParameterMismatchString", resourceCulture); }
        }

        public static string Warning_FamilyParameterStorageType {
            get { return ResourceManager.GetString("Warning_FamilyParameterStorageType", resourceCulture); }
        }

        public static string Warning_FileInfoExtractFailed {
            get { return ResourceManager.GetString("Warning_FileInfoExtractFailed", resourceCulture); }
        }

        public static string Warning_FileMissingAppendMode {
            get { return ResourceManager.GetString("Warning_FileMissingAppendMode", resourceCulture); }
        }

        public static string Warning_FileReadOnly {
            get { return ResourceManager.GetString("Warning_FileReadOnly", resourceCulture); }
        }

        public static string Warning_InvalidPath {
            get { return ResourceManager.GetString("Warning_InvalidPath", resourceCulture); }
        }

        public static string Warning_InvalidPathTitle {
            get { return ResourceManager.GetString("Warning_InvalidPathTitle", resourceCulture); }
        }

        public static string Warning_NoFile {
            get { return ResourceManager.GetString("Warning_NoFile", resourceCulture); }
        }

        public static string Warning_NoFileTitle {
            get { return ResourceManager.GetString("Warning_NoFileTitle", resourceCulture); }
        }

        public static string Warning_NoMapping {
            get { return ResourceManager.GetString("Warning_NoMapping", resourceCulture); }
        }

        public static string Warning_NoParameterMappingFound {
            get { return ResourceManager.GetString("Warning_NoParameterMappingFound", resourceCulture); }
        }

        public static string Warning_NoSheetsText {
            get { return ResourceManager.GetString("Warning_NoSheetsText", resourceCulture); }
        }

        public static string Warning_NoSheetsTitle {
            get { return ResourceManager.GetString("Warning_NoSheetsTitle", resourceCulture); }
        }

        public static string Warning_OverwriteFailedDescription {
            get { return ResourceManager.GetString("Warning_OverwriteFailedDescription", resourceCulture); }
        }

        public static string Warning_OverwriteFailedMainText {
            get { return ResourceManager.GetString("Warning_OverwriteFailedMainText", resourceCulture); }
        }

        public static string Warning_ParameterAddFailedFamily {
            get { return ResourceManager.GetString("Warning_ParameterAddFailedFamily", resourceCulture); }
        }

        public static string Warning_ParameterBindFailed {
            get { return ResourceManager.GetString("Warning_ParameterBindFailed", resourceCulture); }
        }

        public static string Warning_ParameterFailureExpandedDescription {
            get { return ResourceManager.GetString("Warning_ParameterFailureExpandedDescription", resourceCulture); }
        }

        public static string Warning_ResourceModelMissing {
            get { return ResourceManager.GetString("Warning_ResourceModelMissing", resourceCulture); }
        }

        public static string Warning_SettingsUnsavedChanges {
            get { return ResourceManager.GetString("Warning_SettingsUnsavedChanges", resourceCulture); }
        }

        public static string Warning_Setup_BindFails {
            get { return ResourceManager.GetString("Warning_Setup_BindFails", resourceCulture); }
        }

        public static string Warning_SharedParameterFileFailed {
            get { return ResourceManager.GetString("Warning_SharedParameterFileFailed", resourceCulture); }
        }

        public static string Warning_SharedParameterNotFound {
            get { return ResourceManager.GetString("Warning_SharedParameterNotFound", resourceCulture); }
        }

        public static string Warning_SharedParameterResetFailed {
            get { return ResourceManager.GetString("Warning_SharedParameterResetFailed", resourceCulture); }
        }

        public static string Warning_ShowFailed_Description {
            get { return ResourceManager.GetString("Warning_ShowFailed_Description", resourceCulture); }
        }

        public static string Warning_ShowFailed_MainText {
            get { return ResourceManager.GetString("Warning_ShowFailed_MainText", resourceCulture); }
        }

        public static string Warning_TemplateFailedDescription {
            get { return ResourceManager.GetString("Warning_TemplateFailedDescription", resourceCulture); }
        }

        public static string Warning_TemplateFailedPrimaryText {
            get { return ResourceManager.GetString("Warning_TemplateFailedPrimaryText", resourceCulture); }
        }

        public static string Warning_TemplateFailedTitle {
            get { return ResourceManager.GetString("Warning_TemplateFailedTitle", resourceCulture); }
        }

        public static string Warning_TemplateFailed_Cancel {
            get { return ResourceManager.GetString("Warning_TemplateFailed_Cancel", resourceCulture); }
        }

        public static string Warning_TemplateFailed_ExportUK {
            get { return ResourceManager.GetString("Warning_TemplateFailed_ExportUK", resourceCulture); }
        }

        public static string Warning_TemplateFailed_ExportUS {
            get { return ResourceManager.GetString("Warning_TemplateFailed_ExportUS", resourceCulture); }
        }

        public static string Warning_TransactionFailed {
            get { return ResourceManager.GetString("Warning_TransactionFailed", resourceCulture); }
        }

        public static string Warning_UnitParameterSetFailed {
            get { return ResourceManager.GetString("Warning_UnitParameterSetFailed", resourceCulture); }
        }

        public static string Warning_UnitParametersNotFound {
            get { return ResourceManager.GetString("Warning_UnitParametersNotFound", resourceCulture); }
        }

        public static string Warning_Update_MultiMapping {
            get { return ResourceManager.GetString("Warning_Update_MultiMapping", resourceCulture); }
        }

        public static string Warning_Update_ParameterIncorrectStorage {
            get { return ResourceManager.GetString("Warning_Update_ParameterIncorrectStorage", resourceCulture); }
        }

        public static string Warning_Update_ParameterMismatch {
            get { return ResourceManager.GetString("Warning_Update_ParameterMismatch", resourceCulture); }
        }

        public static string Warning_Update_ParameterMismatch_InstanceLabel {
            get { return ResourceManager.GetString("Warning_Update_ParameterMismatch_InstanceLabel", resourceCulture); }
        }

        public static string Warning_Update_ParameterMismatch_TypeLabel {
            get { return ResourceManager.GetString("Warning_Update_ParameterMismatch_TypeLabel", resourceCulture); }
        }

        public static string Warning_Update_ParameterNotLengthOrArea {
            get { return ResourceManager.GetString("Warning_Update_ParameterNotLengthOrArea", resourceCulture); }
        }

        public static string Warning_Update_ParameterNotText {
            get { return ResourceManager.GetString("Warning_Update_ParameterNotText", resourceCulture); }
        }

        public static string Warning_Update_SetFailed {
            get { return ResourceManager.GetString("Warning_Update_SetFailed", resourceCulture); }
        }
    }
}
