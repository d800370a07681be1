namespace JALRANIX.DALTATRO.StandardizedData.API.Enums
{
    /// <summary>
    /// What a classification system classifies; read from cell B4 of its sheet.
    /// </summary>
    public enum SystemFunctions
    {
        Invalid,
        Contact,
        Facility,
        Space,
        Element,
        DropdownOnly
    }

    public static class SystemFunctionsExtensions
    {
        /// <summary>
        /// Display name of a function, used as tab name and in messages.
        /// </summary>
        public static string GetDisplayFunction(this SystemFunctions function)
        {
            switch (function)
            {
                case SystemFunctions.Contact:
                    return "Contacts";
                case SystemFunctions.Facility:
                    return "Facility";
                case SystemFunctions.Space:
                    return "Spaces";
                case SystemFunctions.Element:
                    return "Elements";
                case SystemFunctions.DropdownOnly:
                    return "Dropdown";
                default:
                    return function.ToString();
            }
        }
    }
}
