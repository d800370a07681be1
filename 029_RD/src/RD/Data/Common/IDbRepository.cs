/*
 * Narrows the base repository to timestamped entities and adds overloads that skip the version
 * check, skip the timestamp update, or page results through PaginationData.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RD.Data.Common;

public interface IDbRepository<T> : IBaseRepository<T> where T : class, IDbEntity
{
    Task DeleteAsync(T item, bool skipVersionCheck, CancellationToken cancellation = default);
    Task DeleteAsync(IEnumerable<T> items, bool skipVersionCheck, CancellationToken cancellation = default);
    Task<PaginatedResult<T>> GetAllAsync(PaginationData paginationData, CancellationToken cancellation = default);
    Task UpdateAsync(T item, bool skipVersionCheck, bool skipTimeUpdate, CancellationToken cancellation = default);
    /// <summary>
    /// Unlike the single-item overload, the batch update offers only skipTimeUpdate, with no
    /// version-check bypass.
    /// </summary>
    Task UpdateAsync(IEnumerable<T> items, bool skipTimeUpdate, CancellationToken cancellation = default);
}
