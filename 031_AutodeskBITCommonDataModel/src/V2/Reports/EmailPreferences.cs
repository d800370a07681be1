/*
 * Holds two email flags, and both default to false when the parameterless constructor is used.
 */
namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    public class EmailPreferences
    {
        public EmailPreferences()
        {
        }

        public EmailPreferences(bool emailOnCompletion, bool attachExportFiles)
        {
            EmailOnCompletion = emailOnCompletion;
            AttachExportFiles = attachExportFiles;
        }

        public bool EmailOnCompletion { get; set; }

        public bool AttachExportFiles { get; set; }
    }
}
