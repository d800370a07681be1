using System.Collections.Generic;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// One row of a sheet: the value of each column.
    /// </summary>
    public class ExportObjectModel
    {
        public Dictionary<ColumnTypes, string> Columns { get; }

        public ExportObjectModel(Dictionary<ColumnTypes, string> columns)
        {
            Columns = columns;
        }
    }
}
