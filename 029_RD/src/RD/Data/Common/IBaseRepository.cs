/*
 * Adds delete, update and get-all operations to IRepository, with single-item and collection
 * overloads, each taking an optional CancellationToken.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RD.Data.Common;

public interface IBaseRepository<T> : IRepository<T> where T : class
{
    Task DeleteAsync(T item, CancellationToken cancellation = default);
    Task DeleteAsync(IEnumerable<T> items, CancellationToken cancellation = default);
    /// <summary>
    /// Takes no paging input yet returns a PaginatedResult, so callers choose no page here.
    /// </summary>
    Task<PaginatedResult<T>> GetAllAsync(CancellationToken cancellation = default);
    Task UpdateAsync(T item, CancellationToken cancellation = default);
    Task UpdateAsync(IEnumerable<T> items, CancellationToken cancellation = default);
}
