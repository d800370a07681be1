namespace RD.Data.Common;

/// <summary>
/// Root of the repository interfaces; the members are declared by IBaseRepository and its heirs.
/// </summary>
public interface IRepository<T> where T : class
{
}
