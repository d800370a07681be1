using System.Threading.Tasks;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    /// <summary>
    /// Gives a local copy of a database, downloading it when its path is an http address.
    /// </summary>
    public interface ILocalCacheService
    {
        Task<string> GetLocalPathLocationAsync(ClassificationDatabase db);

        void RemoveLocalCache(ClassificationDatabase db);
    }
}
