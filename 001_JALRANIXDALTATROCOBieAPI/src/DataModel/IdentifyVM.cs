using System.Collections.Generic;
using System.Linq;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// The categories, types and instances to flag for export.
    /// </summary>
    public class IdentifyVM
    {
        public IEnumerable<CategoryDataModify> Categories { get; }
        public bool Ungroup { get; set; }

        public IdentifyVM(IEnumerable<CategoryDataModify> categories)
        {
            Categories = categories.ToList();
        }
    }
}
