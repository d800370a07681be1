/*
 * Extends the timestamped entity with a string Id that the contract only lets callers read.
 */
namespace RD.Data.Common;

public interface IDbIdEntity : IDbEntity
{
    string Id { get; }
}
