/*
 * Declares how callers get a client object of a requested IClient type.
 */
using RD.Data.Common;

namespace JALRANIX.DALTATRO.ModelChecker.API.Avt;

internal interface IClientFactory
{
    T GetClient<T>() where T : class, IClient;
}
