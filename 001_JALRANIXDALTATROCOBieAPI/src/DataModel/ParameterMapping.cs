using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// Maps one COBie root parameter, for the categories it applies to, to the fields that make
    /// up its value.
    /// </summary>
    public class ParameterMapping
    {
        public string RootParameterName { get; set; }
        public List<long> BICategories { get; } = new List<long>();
        public CobieSheets SheetType { get; set; }
        public ColumnTypes ColumnType { get; set; }
        public bool IsInstance { get; set; }
        public bool SupportsMultipleParameters { get; set; }
        public ObservableCollection<ParameterMappingField> Fields { get; } = new ObservableCollection<ParameterMappingField>();

        /// <summary>
        /// False only while the value is the root parameter itself.
        /// </summary>
        public bool HasCustomMapping => Fields.Count != 1 || Fields[0].IsPlainText || Fields[0].Text != RootParameterName;
    }
}
