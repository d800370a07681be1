/*
 * Holds the Model Checker enums and the methods that turn their values into display text. Each
 * display method switches over the values and returns resource text for the ones it lists.
 * Unlisted values fall back to the value name: raw for operators, passed through
 * Utility.ExpandByCapitals for categories, conditions and titles, and to empty text for
 * descriptions. GetConditionDisplayLong falls back to the short form. GetPrebuiltTitle and
 * GetPrebuiltDescription are extension methods called on CheckTypes values.
 */
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using CommonResources = JALRANIX.DALTATRO.Common.API.Localization.CommonResources;

namespace JALRANIX.DALTATRO.ModelChecker.API
{
    /// <summary>
    /// Model Checker enums and their display texts. Values are stored in XML by name, and the
    /// report translation maps them by name, so each value has one name.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// Prebuilt check kinds, plus two file-location kinds kept apart at 2000 and above.
        /// </summary>
        public enum CheckTypes
        {
            /// <summary>
            /// Members without an explicit value count up from zero: Custom is 0, FileSize 1, and
            /// so on up to TenLargestFamilies at 27.
            /// </summary>
            Custom, FileSize, UnusedElements, AreaSpaceSchemes, VolumeComputations, LineStyles, ObjectStyles,
            ProjectInformation, WarningCount, DesignOptions, RasterImages, ViewsNotOnSheets, ViewsWithHiddenElements,
            Worksets, WorksetPlacement, FileName, LinkedCad, PinnedLinks, LinkMethod, BrowserOrganization,
            PhaseElements, Keynotes, Legends, RevitVersion, SharedParametersFile, ProjectCoordinates, ImportedSkp,
            /// <summary>
            /// Types listed before FileLocation stay below 2000, and each of them has its own title
            /// and description case below. LinkedFileLocation follows FileLocation at 2001.
            /// </summary>
            TenLargestFamilies,
            // Not prebuilt checks: the configurator offers only values below 2000.
            FileLocation = 2000, LinkedFileLocation
        }

        public enum ResultConditions
        {
            FailNoElements, FailMatchingElements, PassMatchingElements, CountOnly, CountAndList,
            ModelAndShowList, ModelWithoutList, CountNone, Info, NA, Compliance
        }

        /// <summary>
        /// Conditions a Filter rule can test. The short and long display methods cover each one,
        /// some only through their fallback.
        /// </summary>
        public enum Conditions
        {
            Equals, NotEquals, Contains, NotContains, GreaterThan, GreaterThanOrEqual, LessThan, LessThanOrEqual,
            StartsWith, EndsWith, Matches, NotMatches, IsNullOrEmpty, IsNotNullOrEmpty, IsDefined, IsNotDefined,
            IsShared, NotShared, Duplicated, EachIncluded, AreEqual, AreUnequal
        }

        /// <summary>
        /// Categories of a Filter rule. Ten of them have no resource case in GetCategoryDisplay and
        /// show as expanded names: ClassName, FamilyStatus, HostedParameter, HostedType, Instance,
        /// LocationOfDupGeometry, Name, Option, Phase and SharedParameters.
        /// </summary>
        public enum Categories
        {
            APIType, Category, ClassName, DesignOption, Family, FamilyStatus, Host, HostParameter, HostedParameter,
            HostedType, Instance, Level, LocationOfDupGeometry, Name, Option, Parameter, Phase, PhaseCreated,
            PhaseDemolished, PhaseStatus, Redundancy, Room, SharedParameters, Space, StructuralType, Type,
            TypeOrInstance, View, Workset
        }

        /// <summary>
        /// Operator that joins a filter to the rules before it. A new Filter starts with And, the
        /// zero value.
        /// </summary>
        public enum Operators { And, Or, Not, Exclude }

        /// <summary>
        /// NoCount and ShowList are other names for Name and Value, the two orders the list view sorts by.
        /// </summary>
        public enum ListMode { Name, Value, NoCount = Name, ShowList = Value }

        /// <summary>
        /// FileReport.OverallResult ranks these with explicit tests, Fail first, not by their
        /// numeric order, so reordering them here does not change that ranking.
        /// </summary>
        public enum CheckResults { Pass, Fail, Error, NotRun, Report }

        /// <summary>
        /// None is the zero value, so a new Filter starts with no validation.
        /// </summary>
        public enum ValidationTypes { None, Integer, Length, Number, YesNo }

        /// <summary>
        /// Units and UnitClasses also start at None, the value a new Filter holds until one is set.
        /// </summary>
        public enum Units
        {
            None, Default, mm, Cm, Dm, M, Inch, Ft, sqmm, sqcm, sqm, sqin, sqft, Acre, Hectacre,
            CuMm, CuCm, CuM, CuInch, CuFt, CuYd, Liter, Gallon, Deg, Rad, Grad
        }

        public enum UnitClasses { None, Length, Area, Volume, Angle }

        public enum AutomatedRunCleanupOptions { None, Delete, Rename, Move }

        public static string GetOperatorDisplay(Operators op)
        {
            switch (op)
            {
                // And takes its label from the common library's CommonResources, while Or and
                // Exclude use MCResources.
                case Operators.And: return CommonResources.Label_And;
                case Operators.Or: return MCResources.Filter_Operators_Or;
                case Operators.Exclude: return MCResources.Filter_Operators_Exclude;
                // Not has no case, so it shows as its raw name with no resource text.
                default: return op.ToString();
            }
        }

        /// <summary>
        /// Nineteen of the 29 categories map to MCResources texts; the other ten reach the default.
        /// </summary>
        public static string GetCategoryDisplay(Categories cat)
        {
            switch (cat)
            {
                case Categories.APIType: return MCResources.Filter_Categories_ApiType;
                case Categories.Category: return MCResources.Filter_Categories_Category;
                case Categories.DesignOption: return MCResources.Filter_Categories_DesignOption;
                case Categories.Family: return MCResources.Filter_Categories_Family;
                case Categories.Host: return MCResources.Filter_Categories_Host;
                case Categories.HostParameter: return MCResources.Filter_Categories_HostParameter;
                case Categories.Level: return MCResources.Filter_Categories_Level;
                case Categories.Parameter: return MCResources.Filter_Categories_Parameter;
                case Categories.PhaseCreated: return MCResources.Filter_Categories_PhaseCreated;
                case Categories.PhaseDemolished: return MCResources.Filter_Categories_PhaseDemolished;
                case Categories.PhaseStatus: return MCResources.Filter_Categories_PhaseStatus;
                case Categories.Redundancy: return MCResources.Filter_Categories_Redundant;
                case Categories.Room: return MCResources.Filter_Categories_Room;
                case Categories.Space: return MCResources.Filter_Categories_Space;
                case Categories.StructuralType: return MCResources.Filter_Categories_StructuralType;
                case Categories.Type: return MCResources.Filter_Categories_Type;
                case Categories.TypeOrInstance: return MCResources.Filter_Categories_TypeOrInstance;
                case Categories.View: return MCResources.Filter_Categories_View;
                case Categories.Workset: return MCResources.Filter_Categories_Workset;
                // The fallback text is built from the value's name, not taken from MCResources.
                default: return Utility.ExpandByCapitals(cat.ToString());
            }
        }

        /// <summary>
        /// The six comparisons map to literal symbols rather than resource lookups. StartsWith,
        /// EndsWith, IsShared and NotShared have no case and fall to the default.
        /// </summary>
        public static string GetConditionDisplay(Conditions cond)
        {
            switch (cond)
            {
                case Conditions.Equals: return "=";
                case Conditions.NotEquals: return "<>";
                case Conditions.GreaterThan: return ">";
                case Conditions.GreaterThanOrEqual: return ">=";
                case Conditions.LessThan: return "<";
                case Conditions.LessThanOrEqual: return "<=";
                case Conditions.Contains: return MCResources.Filter_Conditions_Short_Contains;
                case Conditions.NotContains: return MCResources.Filter_Conditions_Short_DoesNotContain;
                case Conditions.Matches: return MCResources.Filter_Conditions_Short_MatchesRegex;
                case Conditions.NotMatches: return MCResources.Filter_Conditions_Short_DoesntMatchRegex;
                case Conditions.IsDefined: return MCResources.Filter_Conditions_Short_Defined;
                case Conditions.IsNotDefined: return MCResources.Filter_Conditions_Short_Undefined;
                case Conditions.IsNotNullOrEmpty: return MCResources.Filter_Conditions_Short_HasValue;
                case Conditions.IsNullOrEmpty: return MCResources.Filter_Conditions_Short_NoValue;
                case Conditions.Duplicated: return MCResources.Filter_Conditions_Short_Duplicated;
                case Conditions.EachIncluded: return MCResources.Filter_Conditions_Short_Included;
                case Conditions.AreEqual: return MCResources.Filter_Conditions_Short_MatchesParameter;
                case Conditions.AreUnequal: return MCResources.Filter_Conditions_Short_NotMatchParameter;
                default: return Utility.ExpandByCapitals(cond.ToString());
            }
        }

        /// <summary>
        /// hostParameter: the host parameter page shows Matches and NotMatches as a comparison with
        /// the host's parameter.
        /// </summary>
        public static string GetConditionDisplayLong(this Conditions cond, bool hostParameter = false)
        {
            // These two tests run before the switch, so on the host parameter page they override
            // the Matches and NotMatches cases below. hostParameter has no effect on any other
            // condition.
            if (hostParameter && cond == Conditions.Matches) return MCResources.Filter_Conditions_MatchesHostParameter;
            if (hostParameter && cond == Conditions.NotMatches) return MCResources.Filter_Conditions_DoesNotMatchHostParameter;
            switch (cond)
            {
                case Conditions.Equals: return MCResources.Filter_Conditions_Equal;
                case Conditions.NotEquals: return MCResources.Filter_Conditions_Unequal;
                case Conditions.Contains: return MCResources.Filter_Conditions_Contains;
                case Conditions.NotContains: return MCResources.Filter_Conditions_DoesNotContain;
                case Conditions.GreaterThan: return MCResources.Filter_Conditions_GreaterThan;
                case Conditions.GreaterThanOrEqual: return MCResources.Filter_Conditions_GreaterOrEqual;
                case Conditions.LessThan: return MCResources.Filter_Conditions_LessThan;
                case Conditions.LessThanOrEqual: return MCResources.Filter_Conditions_LessOrEqual;
                case Conditions.Matches: return MCResources.Filter_Conditions_Wildcard;
                case Conditions.NotMatches: return MCResources.Filter_Conditions_WildcardNoMatch;
                case Conditions.IsDefined: return MCResources.Filter_Conditions_Defined;
                case Conditions.IsNotDefined: return MCResources.Filter_Conditions_Undefined;
                case Conditions.IsNullOrEmpty: return MCResources.Filter_Conditions_Empty;
                case Conditions.IsNotNullOrEmpty: return MCResources.Filter_Conditions_NotEmpty;
                case Conditions.AreEqual: return MCResources.Filter_Conditions_MatchesParameter;
                case Conditions.AreUnequal: return MCResources.Filter_Conditions_DoesNotMatchParameter;
                // StartsWith, EndsWith, IsShared, NotShared, Duplicated and EachIncluded have no
                // long text and fall back to the short display. Duplicated and EachIncluded
                // therefore get their short resource text, and the other four get an expanded
                // name.
                default: return GetConditionDisplay(cond);
            }
        }

        /// <summary>
        /// Every CheckTypes value below 2000 has a case, while FileLocation and LinkedFileLocation
        /// fall to the default. PrebuiltCheck.CheckTitle reads its title through this method.
        /// </summary>
        public static string GetPrebuiltTitle(this CheckTypes type)
        {
            switch (type)
            {
                // Custom is listed too, so the custom kind gets a resource title like the prebuilt
                // ones.
                case CheckTypes.Custom: return MCResources.CheckTitle_Custom;
                case CheckTypes.FileSize: return MCResources.CheckTitle_FileSize;
                case CheckTypes.UnusedElements: return MCResources.CheckTitle_Unused;
                case CheckTypes.AreaSpaceSchemes: return MCResources.CheckTitle_AreaSpace;
                case CheckTypes.VolumeComputations: return MCResources.CheckTitle_VolumeComputations;
                case CheckTypes.LineStyles: return MCResources.CheckTitle_LineStyles;
                case CheckTypes.ObjectStyles: return MCResources.CheckTitle_ObjectStyles;
                case CheckTypes.ProjectInformation: return MCResources.CheckTitle_ProjectInfo;
                case CheckTypes.WarningCount: return MCResources.CheckTitle_WarningCount;
                case CheckTypes.DesignOptions: return MCResources.CheckTitle_DesignOptions;
                case CheckTypes.RasterImages: return MCResources.CheckTitle_RasterImages;
                case CheckTypes.ViewsNotOnSheets: return MCResources.CheckTitle_ViewsNotOnSheets;
                case CheckTypes.ViewsWithHiddenElements: return MCResources.CheckTitle_ViewsHiddenElements;
                case CheckTypes.Worksets: return MCResources.CheckTitle_Worksets;
                case CheckTypes.WorksetPlacement: return MCResources.CheckTitle_WorksetPlacement;
                case CheckTypes.FileName: return MCResources.CheckTitle_FileName;
                case CheckTypes.LinkedCad: return MCResources.CheckTitle_LinkedCad;
                case CheckTypes.PinnedLinks: return MCResources.CheckTitle_PinnedLinks;
                case CheckTypes.LinkMethod: return MCResources.CheckTitle_LinkMethod;
                case CheckTypes.BrowserOrganization: return MCResources.CheckTitle_BrowserOrganization;
                case CheckTypes.PhaseElements: return MCResources.CheckTitle_PhaseElements;
                case CheckTypes.Keynotes: return MCResources.CheckTitle_Keynotes;
                case CheckTypes.Legends: return MCResources.CheckTitle_Legends;
                case CheckTypes.RevitVersion: return MCResources.CheckTitle_RevitVersion;
                case CheckTypes.SharedParametersFile: return MCResources.CheckTitle_SharedParameters;
                case CheckTypes.ProjectCoordinates: return MCResources.CheckTitle_ProjectCoordinates;
                case CheckTypes.ImportedSkp: return MCResources.CheckTitle_ImportedSkp;
                case CheckTypes.TenLargestFamilies: return MCResources.CheckTitle_LargestFamilies;
                default: return Utility.ExpandByCapitals(type.ToString());
            }
        }

        /// <summary>
        /// Same cases as GetPrebuiltTitle, but the default is an empty string, so FileLocation and
        /// LinkedFileLocation have no description. A type added without a case here gets a
        /// name-based title from GetPrebuiltTitle but an empty description.
        /// </summary>
        public static string GetPrebuiltDescription(this CheckTypes type)
        {
            switch (type)
            {
                case CheckTypes.Custom: return MCResources.CheckDescription_Custom;
                case CheckTypes.FileSize: return MCResources.CheckDescription_FileSize;
                case CheckTypes.UnusedElements: return MCResources.CheckDescription_Unused;
                case CheckTypes.AreaSpaceSchemes: return MCResources.CheckDescription_AreaSpaceSchemes;
                case CheckTypes.VolumeComputations: return MCResources.CheckDescription_VolumeComputations;
                case CheckTypes.LineStyles: return MCResources.CheckDescription_LineStyles;
                case CheckTypes.ObjectStyles: return MCResources.CheckDescription_ObjectStyles;
                case CheckTypes.ProjectInformation: return MCResources.CheckDescription_ProjectInfo;
                case CheckTypes.WarningCount: return MCResources.CheckDescription_WarningCount;
                case CheckTypes.DesignOptions: return MCResources.CheckDescription_DesignOptions;
                case CheckTypes.RasterImages: return MCResources.CheckDescription_RasterImages;
                case CheckTypes.ViewsNotOnSheets: return MCResources.CheckDescription_ViewNotOnSheets;
                case CheckTypes.ViewsWithHiddenElements: return MCResources.CheckDescription_ViewsHiddenElements;
                case CheckTypes.Worksets: return MCResources.CheckDescription_Worksets;
                case CheckTypes.WorksetPlacement: return MCResources.CheckDescription_WorksetPlacement;
                case CheckTypes.FileName: return MCResources.CheckDescription_FileName;
                case CheckTypes.LinkedCad: return MCResources.CheckDescription_LinkedCad;
                case CheckTypes.PinnedLinks: return MCResources.CheckDescription_PinnedLinks;
                case CheckTypes.LinkMethod: return MCResources.CheckDescription_LinkMethod;
                case CheckTypes.BrowserOrganization: return MCResources.CheckDescription_BrowserOrganization;
                case CheckTypes.PhaseElements: return MCResources.CheckDescription_PhaseElements;
                case CheckTypes.Keynotes: return MCResources.CheckDescription_Keynotes;
                case CheckTypes.Legends: return MCResources.CheckDescription_Legends;
                case CheckTypes.RevitVersion: return MCResources.CheckDescription_RevitVersion;
                case CheckTypes.SharedParametersFile: return MCResources.CheckDescription_SharedParameters;
                case CheckTypes.ProjectCoordinates: return MCResources.CheckDescription_ProjectCoordinates;
                case CheckTypes.ImportedSkp: return MCResources.CheckDescription_ImportedSkp;
                case CheckTypes.TenLargestFamilies: return MCResources.CheckDescription_LargestFamilies;
                default: return string.Empty;
            }
        }
    }
}
