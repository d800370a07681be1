/*
 * Declares a login-state query, an async login, and an async attempt to log in from stored data
 * that reports success.
 */
using System.Threading.Tasks;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IAvtAuthService
    {
        bool IsLoggedIn();
        Task Login();
        Task<bool> AttemptStoredLogin();
    }
}
