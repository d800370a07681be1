using System.Collections.Generic;
using System.Linq;

namespace RD.Data.Common;

/// <summary>
/// One page of a listing, with the data for the next page and whether the listing is finished.
/// </summary>
public class PaginatedResult<T>
{
    public PaginatedResult(IEnumerable<T> items, PaginationData paginationData, bool isDone)
        : this(items.ToList(), paginationData, isDone)
    {
    }

    public PaginatedResult(IReadOnlyList<T> items, PaginationData paginationData, bool isDone)
    {
        Items = items;
        PaginationData = paginationData;
        IsDone = isDone;
    }

    public IReadOnlyList<T> Items { get; }

    public PaginationData PaginationData { get; }

    public bool IsDone { get; }
}
