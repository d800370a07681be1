/*
 * Holds one export format key, the lowercase string csv.
 */
namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    public static class ExportFormats
    {
        public const string Csv = "csv";
    }
}
