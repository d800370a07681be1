using System.Collections.Generic;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// A problem found while gathering the export, with the sheet and elements it concerns.
    /// </summary>
    public class ValidationResult
    {
        public string Message { get; set; }
        public string COBieSheet { get; set; }
        public List<long> RelatedElements { get; set; } = new List<long>();
    }
}
