namespace JALRANIX.DALTATRO.Common.API.Localization {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CommonResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal CommonResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JALRANIX.DALTATRO.Common.API.Localization.CommonResources", typeof(CommonResources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string Application_Title_CE_Short {
            get { return ResourceManager.GetString("Application_Title_CE_Short", resourceCulture); }
        }

        public static string Application_Title_Configurator_Short {
            get { return ResourceManager.GetString("Application_Title_Configurator_Short", resourceCulture); }
        }

        public static string Application_Title_DALTATRO {
            get { return ResourceManager.GetString("Application_Title_DALTATRO", resourceCulture); }
        }

        public static string Application_Title_ED_Short {
            get { return ResourceManager.GetString("Application_Title_ED_Short", resourceCulture); }
        }

        public static string Application_Title_MC_Long {
            get { return ResourceManager.GetString("Application_Title_MC_Long", resourceCulture); }
        }

        public static string Application_Title_MC_Short {
            get { return ResourceManager.GetString("Application_Title_MC_Short", resourceCulture); }
        }

        public static string Application_Title_RAS_Short {
            get { return ResourceManager.GetString("Application_Title_RAS_Short", resourceCulture); }
        }

        public static string Application_Title_SPTR_Short {
            get { return ResourceManager.GetString("Application_Title_SPTR_Short", resourceCulture); }
        }

        public static string Application_Title_StD_Short {
            get { return ResourceManager.GetString("Application_Title_StD_Short", resourceCulture); }
        }

        public static string DefaultText_Description {
            get { return ResourceManager.GetString("DefaultText_Description", resourceCulture); }
        }

        public static string DefaultText_Error {
            get { return ResourceManager.GetString("DefaultText_Error", resourceCulture); }
        }

        public static string DefaultText_NoGroupsDefined {
            get { return ResourceManager.GetString("DefaultText_NoGroupsDefined", resourceCulture); }
        }

        public static string DefaultText_NoParametersDefined {
            get { return ResourceManager.GetString("DefaultText_NoParametersDefined", resourceCulture); }
        }

        public static string DefaultText_NoUnitTypeDefined {
            get { return ResourceManager.GetString("DefaultText_NoUnitTypeDefined", resourceCulture); }
        }

        public static string DefaultText_None {
            get { return ResourceManager.GetString("DefaultText_None", resourceCulture); }
        }

        public static string DefaultText_Unknown {
            get { return ResourceManager.GetString("DefaultText_Unknown", resourceCulture); }
        }

        public static string DefaultText_UnsavedFile {
            get { return ResourceManager.GetString("DefaultText_UnsavedFile", resourceCulture); }
        }

        public static string Default_NotDisplayUnit {
            get { return ResourceManager.GetString("Default_NotDisplayUnit", resourceCulture); }
        }

        public static string Description_AvtConnectionFailed {
            get { return ResourceManager.GetString("Description_AvtConnectionFailed", resourceCulture); }
        }

        public static string Dialog_Title_SaveConfig {
            get { return ResourceManager.GetString("Dialog_Title_SaveConfig", resourceCulture); }
        }

        public static string Error_ConfigLoadFailed {
            get { return ResourceManager.GetString("Error_ConfigLoadFailed", resourceCulture); }
        }

        public static string Error_ConfigNotFound {
            get { return ResourceManager.GetString("Error_ConfigNotFound", resourceCulture); }
        }

        public static string Error_DBNotSet {
            get { return ResourceManager.GetString("Error_DBNotSet", resourceCulture); }
        }

        public static string Error_GetDirectoryFailed {
            get { return ResourceManager.GetString("Error_GetDirectoryFailed", resourceCulture); }
        }

        public static string Error_InvalidDirectoryOrSharedParameterFile {
            get { return ResourceManager.GetString("Error_InvalidDirectoryOrSharedParameterFile", resourceCulture); }
        }

        public static string Error_InvalidInstanceValue {
            get { return ResourceManager.GetString("Error_InvalidInstanceValue", resourceCulture); }
        }

        public static string Error_MoveToNextPageFailed {
            get { return ResourceManager.GetString("Error_MoveToNextPageFailed", resourceCulture); }
        }

        public static string Error_MoveToNextPageFailed_Title {
            get { return ResourceManager.GetString("Error_MoveToNextPageFailed_Title", resourceCulture); }
        }

        public static string Error_MoveToPreviousPageFailed {
            get { return ResourceManager.GetString("Error_MoveToPreviousPageFailed", resourceCulture); }
        }

        public static string Error_NoSharedParametersFile {
            get { return ResourceManager.GetString("Error_NoSharedParametersFile", resourceCulture); }
        }

        public static string Error_NullSetting {
            get { return ResourceManager.GetString("Error_NullSetting", resourceCulture); }
        }

        public static string Error_ParameterSettingParameterNotFound {
            get { return ResourceManager.GetString("Error_ParameterSettingParameterNotFound", resourceCulture); }
        }

        public static string Error_ReadDBFailed_Description {
            get { return ResourceManager.GetString("Error_ReadDBFailed_Description", resourceCulture); }
        }

        public static string Error_ReadDBFailed_Title {
            get { return ResourceManager.GetString("Error_ReadDBFailed_Title", resourceCulture); }
        }

        public static string Error_RelativeDBPathWithNoRoot {
            get { return ResourceManager.GetString("Error_RelativeDBPathWithNoRoot", resourceCulture); }
        }

        public static string Error_RelativeSPWithoutRootPath {
            get { return ResourceManager.GetString("Error_RelativeSPWithoutRootPath", resourceCulture); }
        }

        public static string Error_RevitVersionNotSupported {
            get { return ResourceManager.GetString("Error_RevitVersionNotSupported", resourceCulture); }
        }

        public static string Error_SelectFromCMFailed {
            get { return ResourceManager.GetString("Error_SelectFromCMFailed", resourceCulture); }
        }

        public static string Error_SetupFailed_Description {
            get { return ResourceManager.GetString("Error_SetupFailed_Description", resourceCulture); }
        }

        public static string Error_SetupFailed_Title {
            get { return ResourceManager.GetString("Error_SetupFailed_Title", resourceCulture); }
        }

        public static string Error_SharedParameterFileNotSet {
            get { return ResourceManager.GetString("Error_SharedParameterFileNotSet", resourceCulture); }
        }

        public static string Error_SharedParametersNullOnNext {
            get { return ResourceManager.GetString("Error_SharedParametersNullOnNext", resourceCulture); }
        }

        public static string Error_SharedParametersPathNotSet {
            get { return ResourceManager.GetString("Error_SharedParametersPathNotSet", resourceCulture); }
        }

        public static string Label_About {
            get { return ResourceManager.GetString("Label_About", resourceCulture); }
        }

        public static string Label_And {
            get { return ResourceManager.GetString("Label_And", resourceCulture); }
        }

        public static string Label_Area {
            get { return ResourceManager.GetString("Label_Area", resourceCulture); }
        }

        public static string Label_Areas {
            get { return ResourceManager.GetString("Label_Areas", resourceCulture); }
        }

        public static string Label_Author {
            get { return ResourceManager.GetString("Label_Author", resourceCulture); }
        }

        public static string Label_AvtConnectionError {
            get { return ResourceManager.GetString("Label_AvtConnectionError", resourceCulture); }
        }

        public static string Label_AvtFetchingReports {
            get { return ResourceManager.GetString("Label_AvtFetchingReports", resourceCulture); }
        }

        public static string Label_AvtLogin {
            get { return ResourceManager.GetString("Label_AvtLogin", resourceCulture); }
        }

        public static string Label_AvtStoredLogin {
            get { return ResourceManager.GetString("Label_AvtStoredLogin", resourceCulture); }
        }

        public static string Label_Category {
            get { return ResourceManager.GetString("Label_Category", resourceCulture); }
        }

        public static string Label_Date {
            get { return ResourceManager.GetString("Label_Date", resourceCulture); }
        }

        public static string Label_Description {
            get { return ResourceManager.GetString("Label_Description", resourceCulture); }
        }

        public static string Label_DialogTitleFormat {
            get { return ResourceManager.GetString("Label_DialogTitleFormat", resourceCulture); }
        }

        public static string Label_ElementId {
            get { return ResourceManager.GetString("Label_ElementId", resourceCulture); }
        }

        public static string Label_Error {
            get { return ResourceManager.GetString("Label_Error", resourceCulture); }
        }

        public static string Label_Family {
            get { return ResourceManager.GetString("Label_Family", resourceCulture); }
        }

        public static string Label_Help {
            get { return ResourceManager.GetString("Label_Help", resourceCulture); }
        }

        public static string Label_ID {
            get { return ResourceManager.GetString("Label_ID", resourceCulture); }
        }

        public static string Label_Instance {
            get { return ResourceManager.GetString("Label_Instance", resourceCulture); }
        }

        public static string Label_Level {
            get { return ResourceManager.GetString("Label_Level", resourceCulture); }
        }

        public static string Label_Multiple {
            get { return ResourceManager.GetString("Label_Multiple", resourceCulture); }
        }

        public static string Label_Name {
            get { return ResourceManager.GetString("Label_Name", resourceCulture); }
        }

        public static string Label_No {
            get { return ResourceManager.GetString("Label_No", resourceCulture); }
        }

        public static string Label_NoModelsFound {
            get { return ResourceManager.GetString("Label_NoModelsFound", resourceCulture); }
        }

        public static string Label_Number {
            get { return ResourceManager.GetString("Label_Number", resourceCulture); }
        }

        public static string Label_Options {
            get { return ResourceManager.GetString("Label_Options", resourceCulture); }
        }

        public static string Label_Parameters {
            get { return ResourceManager.GetString("Label_Parameters", resourceCulture); }
        }

        public static string Label_Room {
            get { return ResourceManager.GetString("Label_Room", resourceCulture); }
        }

        public static string Label_Rooms {
            get { return ResourceManager.GetString("Label_Rooms", resourceCulture); }
        }

        public static string Label_SaveChangesTitle {
            get { return ResourceManager.GetString("Label_SaveChangesTitle", resourceCulture); }
        }

        public static string Label_Setup {
            get { return ResourceManager.GetString("Label_Setup", resourceCulture); }
        }

        public static string Label_Title {
            get { return ResourceManager.GetString("Label_Title", resourceCulture); }
        }

        public static string Label_Type {
            get { return ResourceManager.GetString("Label_Type", resourceCulture); }
        }

        public static string Label_Update {
            get { return ResourceManager.GetString("Label_Update", resourceCulture); }
        }

        public static string Label_Value {
            get { return ResourceManager.GetString("Label_Value", resourceCulture); }
        }

        public static string Label_Yes {
            get { return ResourceManager.GetString("Label_Yes", resourceCulture); }
        }

        public static string ProgressSteps_Complete {
            get { return ResourceManager.GetString("ProgressSteps_Complete", resourceCulture); }
        }

        public static string ProgressSteps_Initializing {
            get { return ResourceManager.GetString("ProgressSteps_Initializing", resourceCulture); }
        }

        public static string Ribbon_CommandName_CreateConfig {
            get { return ResourceManager.GetString("Ribbon_CommandName_CreateConfig", resourceCulture); }
        }

        public static string Ribbon_CommandName_Run {
            get { return ResourceManager.GetString("Ribbon_CommandName_Run", resourceCulture); }
        }

        public static string Ribbon_CommandName_Setup {
            get { return ResourceManager.GetString("Ribbon_CommandName_Setup", resourceCulture); }
        }

        public static string Ribbon_CommandName_SetupFamilies {
            get { return ResourceManager.GetString("Ribbon_CommandName_SetupFamilies", resourceCulture); }
        }

        public static string Ribbon_CommandName_Sync {
            get { return ResourceManager.GetString("Ribbon_CommandName_Sync", resourceCulture); }
        }

        public static string Ribbon_CommandTooltip_AboutDALTATRO {
            get { return ResourceManager.GetString("Ribbon_CommandTooltip_AboutDALTATRO", resourceCulture); }
        }

        public static string Ribbon_CommandTooltip_ConfigRoomAndAreaSync {
            get { return ResourceManager.GetString("Ribbon_CommandTooltip_ConfigRoomAndAreaSync", resourceCulture); }
        }

        public static string Ribbon_CommandTooltip_ConfigureEquipmentData {
            get { return ResourceManager.GetString("Ribbon_CommandTooltip_ConfigureEquipmentData", resourceCulture); }
        }

        public static string Ribbon_CommandTooltip_DALTATROHelp {
            get { return ResourceManager.GetString("Ribbon_CommandTooltip_DALTATROHelp", resourceCulture); }
        }

        public static string Ribbon_CommandTooltip_RunSPTR {
            get { return ResourceManager.GetString("Ribbon_CommandTooltip_RunSPTR", resourceCulture); }
        }

        public static string Ribbon_CommandTooltip_SetupFamilies {
            get { return ResourceManager.GetString("Ribbon_CommandTooltip_SetupFamilies", resourceCulture); }
        }

        public static string Ribbon_CommandTooltip_SetupSPTR {
            get { return ResourceManager.GetString("Ribbon_CommandTooltip_SetupSPTR", resourceCulture); }
        }

        public static string Ribbon_CommandTooltip_SyncRoomAndAreaSync {
            get { return ResourceManager.GetString("Ribbon_CommandTooltip_SyncRoomAndAreaSync", resourceCulture); }
        }

        public static string Title_ConfigSaveLocation {
            get { return ResourceManager.GetString("Title_ConfigSaveLocation", resourceCulture); }
        }

        public static string Title_SaveLocation {
            get { return ResourceManager.GetString("Title_SaveLocation", resourceCulture); }
        }

        public static string TransactionName_AddExtensible {
            get { return ResourceManager.GetString("TransactionName_AddExtensible", resourceCulture); }
        }

        public static string TransactionName_SetConfigPath {
            get { return ResourceManager.GetString("TransactionName_SetConfigPath", resourceCulture); }
        }

        public static string TransactionName_SetExtensible {
            get { return ResourceManager.GetString("TransactionName_SetExtensible", resourceCulture); }
        }

        public static string Warning_CategoriesRemovedDetail {
            get { return ResourceManager.GetString("Warning_CategoriesRemovedDetail", resourceCulture); }
        }

        public static string Warning_CategoriesRemovedTitle {
            get { return ResourceManager.GetString("Warning_CategoriesRemovedTitle", resourceCulture); }
        }

        public static string Warning_FailedTitle {
            get { return ResourceManager.GetString("Warning_FailedTitle", resourceCulture); }
        }

        public static string Warning_InvalidFileTitle {
            get { return ResourceManager.GetString("Warning_InvalidFileTitle", resourceCulture); }
        }

        public static string Warning_LoseChanges {
            get { return ResourceManager.GetString("Warning_LoseChanges", resourceCulture); }
        }

        public static string Warning_LoseChangesTitle {
            get { return ResourceManager.GetString("Warning_LoseChangesTitle", resourceCulture); }
        }

        public static string Warning_MissingCategories {
            get { return ResourceManager.GetString("Warning_MissingCategories", resourceCulture); }
        }

        public static string Warning_ParameterExistsInFamily {
            get { return ResourceManager.GetString("Warning_ParameterExistsInFamily", resourceCulture); }
        }

        public static string Warning_ParameterGroupNotSupported {
            get { return ResourceManager.GetString("Warning_ParameterGroupNotSupported", resourceCulture); }
        }

        public static string Warning_RecentFilePathFailed {
            get { return ResourceManager.GetString("Warning_RecentFilePathFailed", resourceCulture); }
        }
    }
}
