/*
 * Adds lookups by string Id for entities that carry one.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RD.Data.Common;

public interface IStandardRepository<T> : IDbRepository<T> where T : class, IDbIdEntity
{
    Task<T> GetByIdAsync(string id, CancellationToken cancellation = default);
    /// <summary>
    /// Taking a HashSet means each Id is requested at most once.
    /// </summary>
    Task<List<T>> ListByIdAsync(HashSet<string> ids, CancellationToken cancellation = default);
}
