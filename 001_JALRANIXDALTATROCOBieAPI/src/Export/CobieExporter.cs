using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRANIX.DALTATRO.COBie.API;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Exceptions;
using JALRANIX.DALTATRO.COBie.API.Localization;
using OfficeOpenXml;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.Core.Export
{
    /// <summary>
    /// Writes the rows of the exported sheets into a copy of the template workbook, or after the
    /// rows of an existing workbook when appending. Cells go to the columns whose header in row 1
    /// names their column type; columns the sheet lacks are left out.
    /// </summary>
    public class CobieExporter
    {
        public delegate void ExportProgressChangedDelegate(double percent, string message);

        public event ExportProgressChangedDelegate ExportProgressChanged;

        private readonly string _templatePath;

        public CobieExporter(string templatePath)
        {
            _templatePath = templatePath ?? throw new ArgumentNullException(nameof(templatePath));
        }

        /// <summary>
        /// The message lists the sheets the workbook does not have; it is empty when all were
        /// written. Throws OverwriteFailedException when the target file cannot be written.
        /// </summary>
        public void Export(ExportModel model, out string message)
        {
            message = string.Empty;
            ExportSettings settings = model.Settings;
            bool append = settings.AppendExisting && File.Exists(settings.FilePath);

            using var package = new ExcelPackage(new MemoryStream(File.ReadAllBytes(append ? settings.FilePath : _templatePath)));
            List<SheetModel> sheets = model.Sheets.Where(x => x.Export).ToList();
            double total = Math.Max(1, sheets.Sum(x => x.ExportObjects.Count));
            int done = 0;

            foreach (SheetModel sheet in sheets)
            {
                ExcelWorksheet ws = package.Workbook.Worksheets[sheet.SheetName];
                if (ws == null)
                {
                    message += string.Format(CobieResources.Warning_Export_SheetError, Path.GetFileName(_templatePath), CobieResources.Warning_ExportFailed, sheet.SheetName) + Environment.NewLine;
                    continue;
                }

                var columns = new Dictionary<ColumnTypes, int>();
                for (int col = 1; col <= (ws.Dimension?.End.Column ?? 0); col++)
                {
                    ColumnTypes? type = GetColumnType(ws.Cells[1, col].Text);
                    if (type != null && !columns.ContainsKey(type.Value))
                        columns.Add(type.Value, col);
                }

                int row = append ? (ws.Dimension?.End.Row ?? 1) + 1 : sheet.CurrentExportRow;
                foreach (ExportObjectModel obj in sheet.ExportObjects)
                {
                    foreach (KeyValuePair<ColumnTypes, string> cell in obj.Columns)
                    {
                        if (columns.TryGetValue(cell.Key, out int col))
                            ws.Cells[row, col].Value = cell.Value;
                    }
                    row++;
                    ExportProgressChanged?.Invoke(100 * ++done / total, sheet.SheetType.GetDisplayValue());
                }
                sheet.CurrentExportRow = row;
            }

            FileStream stream;
            try
            {
                stream = new FileStream(settings.FilePath, FileMode.Create, FileAccess.Write);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                throw new OverwriteFailedException(CobieResources.Warning_OverwriteFailedMainText, ex);
            }
            using (stream)
                package.SaveAs(stream);
        }
    }
}
