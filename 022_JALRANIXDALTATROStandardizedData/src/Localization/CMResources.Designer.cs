namespace JALRANIX.DALTATRO.StandardizedData.API.Localization {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CMResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CMResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JALRANIX.DALTATRO.StandardizedData.API.Localization.CMResources", typeof(CMResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        public static string BuiltInDbTitle_Custom {
            get {
                return ResourceManager.GetString("BuiltInDbTitle_Custom", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to FICM.
        /// </summary>
        public static string BuiltInDbTitle_FICM {
            get {
                return ResourceManager.GetString("BuiltInDbTitle_FICM", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to IFC.
        /// </summary>
        public static string BuiltInDbTitle_IFC {
            get {
                return ResourceManager.GetString("BuiltInDbTitle_IFC", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to OmniClass.
        /// </summary>
        public static string BuiltInDbTitle_OmniClass {
            get {
                return ResourceManager.GetString("BuiltInDbTitle_OmniClass", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Uniclass 2015.
        /// </summary>
        public static string BuiltInDbTitle_Uniclass2015 {
            get {
                return ResourceManager.GetString("BuiltInDbTitle_Uniclass2015", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to UniFormat II.
        /// </summary>
        public static string BuiltInDbTitle_UniformatII {
            get {
                return ResourceManager.GetString("BuiltInDbTitle_UniformatII", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to UniFormat / MasterFormat.
        /// </summary>
        public static string BuiltInDbTitle_UniFormatMasterFormat {
            get {
                return ResourceManager.GetString("BuiltInDbTitle_UniFormatMasterFormat", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to &lt;Not placed&gt;.
        /// </summary>
        public static string Default_UnplacedElement {
            get {
                return ResourceManager.GetString("Default_UnplacedElement", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to &lt;Any&gt;.
        /// </summary>
        public static string DefaultText_Any {
            get {
                return ResourceManager.GetString("DefaultText_Any", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The value cannot be converted to a number..
        /// </summary>
        public static string Error_Conversion_Double {
            get {
                return ResourceManager.GetString("Error_Conversion_Double", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The value cannot be converted to an integer..
        /// </summary>
        public static string Error_Conversion_Integer {
            get {
                return ResourceManager.GetString("Error_Conversion_Integer", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The value cannot be converted to Yes/No..
        /// </summary>
        public static string Error_Conversion_YesNo {
            get {
                return ResourceManager.GetString("Error_Conversion_YesNo", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Reloading the database '{0}' reported errors..
        /// </summary>
        public static string Error_Database_ReloadFailed {
            get {
                return ResourceManager.GetString("Error_Database_ReloadFailed", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The database '{0}' could not be read..
        /// </summary>
        public static string Error_DBLoad_ExcelRead {
            get {
                return ResourceManager.GetString("Error_DBLoad_ExcelRead", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The database '{0}' could not be found or downloaded..
        /// </summary>
        public static string Error_DBLoad_LocalPathFailed {
            get {
                return ResourceManager.GetString("Error_DBLoad_LocalPathFailed", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to This operation is not valid for this type of document..
        /// </summary>
        public static string Error_InvalidDocumentType {
            get {
                return ResourceManager.GetString("Error_InvalidDocumentType", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Parameter in row {0}.
        /// </summary>
        public static string Error_InvalidParameter_General {
            get {
                return ResourceManager.GetString("Error_InvalidParameter_General", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to {0}: HIDEWHENNOVALUE is not a whole number..
        /// </summary>
        public static string Error_InvalidParameter_HideNotInt {
            get {
                return ResourceManager.GetString("Error_InvalidParameter_HideNotInt", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to {0}: HIDEWHENNOVALUE must be 0 or 1..
        /// </summary>
        public static string Error_InvalidParameter_HideOutOfRange {
            get {
                return ResourceManager.GetString("Error_InvalidParameter_HideOutOfRange", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to {0}: the GUID is used more than once..
        /// </summary>
        public static string Error_InvalidParameter_IdDuplicate {
            get {
                return ResourceManager.GetString("Error_InvalidParameter_IdDuplicate", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to {0}: the GUID is not valid..
        /// </summary>
        public static string Error_InvalidParameter_IdInvalid {
            get {
                return ResourceManager.GetString("Error_InvalidParameter_IdInvalid", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to {0}: USERMODIFIABLE is not a whole number..
        /// </summary>
        public static string Error_InvalidParameter_UserModifiableNotInt {
            get {
                return ResourceManager.GetString("Error_InvalidParameter_UserModifiableNotInt", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to {0}: USERMODIFIABLE must be 0 or 1..
        /// </summary>
        public static string Error_InvalidParameter_UserModifiableOutOfRange {
            get {
                return ResourceManager.GetString("Error_InvalidParameter_UserModifiableOutOfRange", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to {0}: VISIBLE is not a whole number..
        /// </summary>
        public static string Error_InvalidParameter_VisibleNotInt {
            get {
                return ResourceManager.GetString("Error_InvalidParameter_VisibleNotInt", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to {0}: VISIBLE must be 0 or 1..
        /// </summary>
        public static string Error_InvalidParameter_VisibleOutOfRange {
            get {
                return ResourceManager.GetString("Error_InvalidParameter_VisibleOutOfRange", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The Parameters sheet must have the headers GUID, NAME, DATATYPE, *PARAM, VISIBLE and DATACATEGORY in row 3..
        /// </summary>
        public static string Error_InvalidParameterHeaders {
            get {
                return ResourceManager.GetString("Error_InvalidParameterHeaders", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The name of {0} {1} could not be copied to {2} {3}: {4}.
        /// </summary>
        public static string Error_SyncFailed_Name {
            get {
                return ResourceManager.GetString("Error_SyncFailed_Name", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The number of {0} {1} could not be copied to {2} {3}: {4}.
        /// </summary>
        public static string Error_SyncFailed_Number {
            get {
                return ResourceManager.GetString("Error_SyncFailed_Number", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Pick list.
        /// </summary>
        public static string Label_Picklist {
            get {
                return ResourceManager.GetString("Label_Picklist", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Select a classification for .
        /// </summary>
        public static string Label_SelectClassification {
            get {
                return ResourceManager.GetString("Label_SelectClassification", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to OmniClass Table 21.
        /// </summary>
        public static string Name_OmniClass21 {
            get {
                return ResourceManager.GetString("Name_OmniClass21", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to UniFormat.
        /// </summary>
        public static string Name_Uniformat {
            get {
                return ResourceManager.GetString("Name_Uniformat", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Save the classification database.
        /// </summary>
        public static string Naming_SaveDialogTitle {
            get {
                return ResourceManager.GetString("Naming_SaveDialogTitle", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to contacts..
        /// </summary>
        public static string PageDescription_Contacts {
            get {
                return ResourceManager.GetString("PageDescription_Contacts", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to elements..
        /// </summary>
        public static string PageDescription_Element {
            get {
                return ResourceManager.GetString("PageDescription_Element", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to the facility..
        /// </summary>
        public static string PageDescription_Facility {
            get {
                return ResourceManager.GetString("PageDescription_Facility", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Options for assigning classifications..
        /// </summary>
        public static string PageDescription_Options {
            get {
                return ResourceManager.GetString("PageDescription_Options", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to spaces..
        /// </summary>
        public static string PageDescription_Space {
            get {
                return ResourceManager.GetString("PageDescription_Space", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Loading the database....
        /// </summary>
        public static string ProgressSteps_Loading {
            get {
                return ResourceManager.GetString("ProgressSteps_Loading", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Populating the systems....
        /// </summary>
        public static string ProgressSteps_Populating {
            get {
                return ResourceManager.GetString("ProgressSteps_Populating", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Populating system .
        /// </summary>
        public static string ProgressSteps_PopulatingSystem {
            get {
                return ResourceManager.GetString("ProgressSteps_PopulatingSystem", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Reading the file....
        /// </summary>
        public static string ProgressSteps_Reading {
            get {
                return ResourceManager.GetString("ProgressSteps_Reading", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Syncing {0} with {1}.
        /// </summary>
        public static string ProgressSteps_Syncing {
            get {
                return ResourceManager.GetString("ProgressSteps_Syncing", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Classifications.
        /// </summary>
        public static string Ribbon_CommandName_Classifications {
            get {
                return ResourceManager.GetString("Ribbon_CommandName_Classifications", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Pick lists.
        /// </summary>
        public static string Ribbon_CommandName_PickLists {
            get {
                return ResourceManager.GetString("Ribbon_CommandName_PickLists", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Assign classification values to the selected elements..
        /// </summary>
        public static string Ribbon_CommandTooltip_Assign {
            get {
                return ResourceManager.GetString("Ribbon_CommandTooltip_Assign", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Assign pick list values to the selected elements..
        /// </summary>
        public static string Ribbon_CommandTooltip_PickLists {
            get {
                return ResourceManager.GetString("Ribbon_CommandTooltip_PickLists", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Add classification parameters.
        /// </summary>
        public static string TransactionName_AddParameters {
            get {
                return ResourceManager.GetString("TransactionName_AddParameters", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Assign classification.
        /// </summary>
        public static string TransactionName_AssignClassification {
            get {
                return ResourceManager.GetString("TransactionName_AssignClassification", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The following parameters could not be bound:.
        /// </summary>
        public static string Warning_BindFailed {
            get {
                return ResourceManager.GetString("Warning_BindFailed", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Some parameters could not be bound..
        /// </summary>
        public static string Warning_BindFailedMainText {
            get {
                return ResourceManager.GetString("Warning_BindFailedMainText", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The sheet '{0}' has no valid function and was skipped..
        /// </summary>
        public static string Warning_ClassificationNoFunction {
            get {
                return ResourceManager.GetString("Warning_ClassificationNoFunction", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The database could not be created: {0}.
        /// </summary>
        public static string Warning_DefaultFailed_Detail {
            get {
                return ResourceManager.GetString("Warning_DefaultFailed_Detail", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Creating the database failed..
        /// </summary>
        public static string Warning_DefaultFailed_Main {
            get {
                return ResourceManager.GetString("Warning_DefaultFailed_Main", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The element has no type that could be renamed..
        /// </summary>
        public static string Warning_ElementTypeMissing {
            get {
                return ResourceManager.GetString("Warning_ElementTypeMissing", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Systems of function {0} cannot be added to the group {1}..
        /// </summary>
        public static string Warning_GroupTypeError {
            get {
                return ResourceManager.GetString("Warning_GroupTypeError", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to A {0} system cannot be applied to a family..
        /// </summary>
        public static string Warning_IncorrectSystemTypeFamily {
            get {
                return ResourceManager.GetString("Warning_IncorrectSystemTypeFamily", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to An internal error occurred..
        /// </summary>
        public static string Warning_InternalError {
            get {
                return ResourceManager.GetString("Warning_InternalError", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Contact classifications cannot be applied to model elements..
        /// </summary>
        public static string Warning_InvalidAccess_Contacts {
            get {
                return ResourceManager.GetString("Warning_InvalidAccess_Contacts", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The database was loaded with errors..
        /// </summary>
        public static string Warning_LoadExcelPartialError {
            get {
                return ResourceManager.GetString("Warning_LoadExcelPartialError", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to These types have no placed instances, so nothing was written for them:.
        /// </summary>
        public static string Warning_NoInstanceTypes {
            get {
                return ResourceManager.GetString("Warning_NoInstanceTypes", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The parameter '{0}' was not found on {1} (id {2})..
        /// </summary>
        public static string Warning_ParameterNotFound {
            get {
                return ResourceManager.GetString("Warning_ParameterNotFound", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The parameter '{0}' does not exist in the family..
        /// </summary>
        public static string Warning_ParameterNotInFamily {
            get {
                return ResourceManager.GetString("Warning_ParameterNotInFamily", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The database could not be prepared: {0}.
        /// </summary>
        public static string Warning_SetupFailedText {
            get {
                return ResourceManager.GetString("Warning_SetupFailedText", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The shared parameter file could not be opened. {0}.
        /// </summary>
        public static string Warning_SharedParameterFailed {
            get {
                return ResourceManager.GetString("Warning_SharedParameterFailed", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Shared parameter file error.
        /// </summary>
        public static string Warning_SharedParameterFailedMainText {
            get {
                return ResourceManager.GetString("Warning_SharedParameterFailedMainText", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The database could not be saved at the chosen location..
        /// </summary>
        public static string Warning_TemplateCopyFailed {
            get {
                return ResourceManager.GetString("Warning_TemplateCopyFailed", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The parameters could not be added to the model..
        /// </summary>
        public static string Warning_TransactionFailed_AddParameters {
            get {
                return ResourceManager.GetString("Warning_TransactionFailed_AddParameters", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The transaction failed..
        /// </summary>
        public static string Warning_TransactionFailedMainText {
            get {
                return ResourceManager.GetString("Warning_TransactionFailedMainText", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Some parameters have unsupported types..
        /// </summary>
        public static string Warning_UnsupportedParameters_MainText {
            get {
                return ResourceManager.GetString("Warning_UnsupportedParameters_MainText", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The following parameters have unsupported types:.
        /// </summary>
        public static string Warning_UnsupportedParameterTypes {
            get {
                return ResourceManager.GetString("Warning_UnsupportedParameterTypes", resourceCulture);
            }
        }
    }
}
