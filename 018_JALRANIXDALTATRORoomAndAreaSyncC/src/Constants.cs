/*
 * Holds the help address, built from a fixed base by a shared utility.
 */
using JALRANIX.DALTATRO.Common.Core;


namespace JALRANIX.DALTATRO.RoomAndAreaSync.Core {
    public static class Constants {
        /// <summary>
        /// Being static readonly, this is computed once, when the class is first used.
        /// </summary>
        public static readonly string HelpLink = Utility.AddLanguageArgument("https://knowledge.example/community/collection/spatial-data-tool-for-revit");
    }
}
