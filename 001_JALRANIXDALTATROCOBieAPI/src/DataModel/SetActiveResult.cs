using System.Collections.Generic;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// The names that failed while setting export flags, each listed once.
    /// </summary>
    public class SetActiveResult
    {
        public List<string> TypeErrors { get; } = new List<string>();
        public List<string> CategoryErrors { get; } = new List<string>();
        public List<string> StorageTypeErrors { get; } = new List<string>();
    }
}
