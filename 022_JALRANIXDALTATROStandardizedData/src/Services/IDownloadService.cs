using System.Threading.Tasks;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    public interface IDownloadService
    {
        /// <summary>
        /// Saves a copy of the database where the user chooses and points the database at it.
        /// </summary>
        Task<string> NewLocalDb(ClassificationDatabase db);
    }
}
