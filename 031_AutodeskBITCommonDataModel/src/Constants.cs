namespace Autodesk.BIT.Common.DataModel
{
    /// <summary>
    /// Constants and enums that we need availability in multiple projects (like BIT.WebApi and its client library)
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Deleted
        /// </summary>
        public const string Deleted = "<Deleted>";

        /// <summary>
        /// Kept as a const because attribute arguments, such as the FailedInstructions Display
        /// description, need a compile-time value.
        /// </summary>
        public const string InstructionsFailedDescription = "The job failed to start. Please ensure the file is in the correct version and that there are no dialogs appearing when it is opened.";
    }
}
