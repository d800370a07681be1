/*
 * Describes one COBie sheet to export: its type, the tab name derived from that type, the objects
 * to write and the next row to write.
 */
using System.Collections.Generic;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    public class SheetModel
    {
        public string SheetName { get; }
        public CobieSheets SheetType { get; }
        public List<ExportObjectModel> ExportObjects { get; }
        public bool Export { get; set; }
        public int CurrentExportRow { get; set; }

        public SheetModel(CobieSheets sheetType)
        {

            SheetType = sheetType;
            // The tab name comes from `GetSpreadsheetTabName`, statically imported from `Enums`.
            SheetName = GetSpreadsheetTabName(sheetType);
            ExportObjects = new List<ExportObjectModel>();
            // The first write goes to row 2, not row 1.
            CurrentExportRow = 2;
        }
    }
}
