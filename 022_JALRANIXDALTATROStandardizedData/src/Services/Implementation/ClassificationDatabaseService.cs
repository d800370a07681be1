/*
 * Builds ClassificationDatabase records from a path or address, and creates a new pick list
 * workbook that it then opens the same way. CreateDefaultDB saves the file first and only then
 * calls GetDb, so the returned record takes the new file's write time.
 */
using System;
using System.IO;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using OfficeOpenXml;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <inheritdoc cref="IClassificationDatabaseService" />
    public class ClassificationDatabaseService : IClassificationDatabaseService
    {
        private readonly IDbPublicDataService _publicDataService;

        public ClassificationDatabaseService(IDbPublicDataService publicDataService)
        {
            _publicDataService = publicDataService ?? throw new ArgumentNullException(nameof(publicDataService));
        }

        /// <summary>
        /// A database that is not built in, titled after its file name.
        /// </summary>
        public ClassificationDatabase GetDb(string pathOrUrl)
        {
            if (pathOrUrl == null)
                throw new ArgumentNullException(nameof(pathOrUrl));

            // For an http address or a missing file, File.Exists is false, so the date falls back
            // to now; the title is the file name without extension, e.g. "C:\db\Pick.xlsx" gives
            // "Pick".
            return new ClassificationDatabase(Path.GetFileNameWithoutExtension(pathOrUrl), string.Empty, File.Exists(pathOrUrl) ? File.GetLastWriteTime(pathOrUrl) : DateTime.Now, pathOrUrl, string.Empty);
        }

        /// <summary>
        /// Writes a pick list workbook with one empty element sheet in the layout
        /// ClassificationSystemService reads.
        /// </summary>
        public ClassificationDatabase CreateDefaultDB(string path)
        {
            using (var package = new ExcelPackage())
            {
                // Cells use 1-based row and column indexes: B1 holds the title, B4 the function,
                // B5 and B6 the parameter names and row 8 the headers, so entries start on row 9
                // when read back.
                var sheet = package.Workbook.Worksheets.Add("Pick list");
                sheet.Cells[1, 1].Value = "Title";
                sheet.Cells[1, 2].Value = Path.GetFileNameWithoutExtension(path);
                sheet.Cells[4, 1].Value = "Function";
                sheet.Cells[4, 2].Value = "element";
                sheet.Cells[5, 1].Value = "Number parameter";
                sheet.Cells[5, 2].Value = "Assembly Code";
                sheet.Cells[6, 1].Value = "Description parameter";
                sheet.Cells[6, 2].Value = "Assembly Description";
                sheet.Cells[8, 1].Value = "Number";
                sheet.Cells[8, 2].Value = "Description";
                sheet.Cells[8, 3].Value = "Parent";
                sheet.Cells[8, 4].Value = "Categories";
                package.SaveAs(new FileInfo(path));
            }

            return GetDb(path);
        }
    }
}
