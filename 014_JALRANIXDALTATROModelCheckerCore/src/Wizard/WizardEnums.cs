/*
 * Holds the option sets a wizard offers as nested enums, plus two helpers that turn enum values
 * into display text. Category filters get localized text only for All, while naming object types
 * are each mapped to their own localized resource string.
 */
using System;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard;

#region //wizardEnums

public static partial class WizardEnums
{
    /// <summary>
    /// All comes first here but last in CategoryOptions, so the integer values differ (All is 0
    /// here, 3 there). Converting between the two enums by number therefore does not match values
    /// by name.
    /// </summary>
    public enum CategoryFilters
    {
        All,
        Architectural,
        Structural,
        MEP,
        Annotative,
        Datum,
        View
    }

    public enum CategoryOptions
    {
        Architectural,
        Structural,
        MEP,
        All
    }

    public enum RoomSpaceOptions
    {
        Room,
        Space
    }

    public enum PhaseStatusOptions
    {
        Existing,
        New,
        Temporary,
        Demolished,
        Future
    }

    public enum CoordinationOptions
    {
        Duplicate,
        GenericModel,
        ModelGroup,
        InPlace,
        Mass
    }

    public enum NamingObjectTypes
    {
        Option,
        Workset,
        Room,
        Space,
        PhaseCreated,
        PhaseDemolished,
        View,
        Level,
        Family
    }

    public enum PhaseOptions
    {
        Created,
        Demolished
    }

    public enum S100PageOptions
    {
        ModelChecks,
        ElementCheck,
        Annotative,
        Datum,
        Views
    }

    public static string GetDisplayValue(CategoryFilters flt)
    {
        // Only All is looked up in the localized resources; every other filter returns its enum
        // identifier unchanged, so MEP shows as the text "MEP" in any language.
        return flt is CategoryFilters.All ? MCResources.DefaultText_All : flt.ToString();
    }

    public static string GetNamingObjectTypeDisplay(NamingObjectTypes obj)
    {
        // Each of the nine named members has its own case and resource string.
        switch (obj)
        {
            case NamingObjectTypes.Option:
                return MCResources.Wizard_NamingTypes_Option;
            case NamingObjectTypes.Workset:
                return MCResources.Wizard_NamingTypes_Workset;
            case NamingObjectTypes.Room:
                return MCResources.Wizard_NamingTypes_Room;
            case NamingObjectTypes.Space:
                return MCResources.Wizard_NamingTypes_Space;
            case NamingObjectTypes.PhaseCreated:
                return MCResources.Wizard_NamingTypes_PhaseCreated;
            case NamingObjectTypes.PhaseDemolished:
                return MCResources.Wizard_NamingTypes_PhaseDemolished;
            case NamingObjectTypes.View:
                return MCResources.Wizard_NamingTypes_View;
            case NamingObjectTypes.Level:
                return MCResources.Wizard_NamingTypes_Level;
            case NamingObjectTypes.Family:
                return MCResources.Wizard_NamingTypes_Family;
            default:
                // A value outside the named members, such as (NamingObjectTypes)42 cast from an
                // int, reaches here and throws with that value attached.
                throw new ArgumentOutOfRangeException(nameof(obj), obj, null);
        }
    }
}

#endregion //wizardEnums
