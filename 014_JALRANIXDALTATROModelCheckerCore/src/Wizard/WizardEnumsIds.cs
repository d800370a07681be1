/*
 * Constant strings that name wizard pages and icon files, grouped in nested static classes. Code
 * that looks up a page or an icon matches these exact strings, so changing a value means changing
 * every place that uses it.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Core.Wizard;

public static partial class WizardEnums
{
    /// <summary>
    /// Ids of the wizard pages; each value equals its name.
    /// </summary>
    public static class PageIds
    {
        /// <summary>
        /// Every value below equals its constant name, as the summary states, so nameof on a
        /// constant would give the same string. The codes that start with M and E are used as they
        /// stand; this code gives them no further meaning.
        /// </summary>
        public const string START = "START";
        public const string S100 = "S100";
        public const string MODEL = "MODEL";
        public const string ELEMENT = "ELEMENT";
        public const string FILTER = "FILTER";
        public const string NAME = "NAME";
        public const string REPEAT = "REPEAT";
        public const string DONE = "DONE";
        public const string M240 = "M240";
        public const string E001 = "E001";
        public const string E110 = "E110";
        public const string E200 = "E200";
        public const string E210 = "E210";
        public const string E220 = "E220";
        public const string E230 = "E230";
        public const string E240 = "E240";
        public const string E250 = "E250";
        public const string E260 = "E260";
        public const string E270 = "E270";
        public const string E300 = "E300";
        public const string E310 = "E310";
        public const string E320 = "E320";
        public const string E330 = "E330";
        public const string E340 = "E340";
        public const string E350 = "E350";
        public const string E400 = "E400";
    }

    /// <summary>
    /// File names (without .png) of the icons in Images/WizardIcons.
    /// </summary>
    public static class IconNames
    {
        /// <summary>
        /// Every icon value equals its constant name. Some names begin with a page-id code such as
        /// E001, but nothing here links an icon to a page.
        /// </summary>
        public const string Start_Matching = "Start_Matching";
        public const string Start_NotFound = "Start_NotFound";
        public const string Start_Count = "Start_Count";
        public const string Start_List = "Start_List";
        public const string Start_Elem = "Start_Elem";
        public const string Start_Anno = "Start_Anno";
        public const string Start_Datum = "Start_Datum";
        public const string Start_View = "Start_View";
        public const string M100_Coord = "M100_Coord";
        public const string E001_Architectural = "E001_Architectural";
        public const string E001_MEP = "E001_MEP";
        public const string E001_Structural = "E001_Structural";
    }
}
