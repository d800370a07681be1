using System.Collections.Generic;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// What one export writes: the settings and the sheets with their rows.
    /// </summary>
    public class ExportModel
    {
        public ExportSettings Settings { get; }
        public List<SheetModel> Sheets { get; }

        public ExportModel(ExportSettings settings, IEnumerable<SheetModel> sheets)
        {
            Settings = settings;
            Sheets = new List<SheetModel>(sheets);
        }
    }
}
