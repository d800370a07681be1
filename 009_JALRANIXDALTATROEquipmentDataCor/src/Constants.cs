/*
 * Keeps a help address as a shared read-only value, built once from a fixed address.
 */
using JALRANIX.DALTATRO.Common.Core;

namespace JALRANIX.DALTATRO.EquipmentData.Core
{
    public static class Constants
    {
        /// <summary>
        /// Computed once, when the class is first used, by passing the address through
        /// Utility.AddLanguageArgument.
        /// </summary>
        public static readonly string HelpLink = Utility.AddLanguageArgument("https://help.vendor.example/community/collection/equipment-data-tool");
    }
}
