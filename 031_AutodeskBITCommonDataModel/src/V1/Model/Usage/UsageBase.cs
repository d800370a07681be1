/*
 * Holds per-key pagination data and done flags for a usage query, and reduces them to a single
 * token and a single completion flag.
 */
using JetBrains.Annotations;
using RD.Data.Common;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage;

[PublicAPI]
public class UsageBase
{
    public UsageBase([NotNull] Dictionary<string, PaginationData> paginationDataDictionary,
        [NotNull] Dictionary<string, bool> isDoneDictionary)
    {
        // Both dictionaries are kept by reference, so a merge in a derived class adds entries to
        // the caller's dictionaries.
        PaginationDataDictionary = paginationDataDictionary;
        IsDoneDictionary = isDoneDictionary;
    }

    public Dictionary<string, PaginationData> PaginationDataDictionary { get; }
    /// <summary>
    /// Takes whichever value the dictionary enumerates first; with no entries, both this value and
    /// the token are null.
    /// </summary>
    public PaginationData PaginationData => PaginationDataDictionary.Values.FirstOrDefault();
    public string PaginationToken => PaginationData?.PaginationToken;
    public Dictionary<string, bool> IsDoneDictionary { get; }
    /// <summary>
    /// True when the dictionary is empty or every flag is true, e.g. {a: true, b: false} gives
    /// false.
    /// </summary>
    public bool IsDone => IsDoneDictionary.Count == 0 || IsDoneDictionary.Values.All(x => x);
}
