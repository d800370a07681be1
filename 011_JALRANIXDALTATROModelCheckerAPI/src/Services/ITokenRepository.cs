/*
 * Declares internal storage of a refresh token taken from auth data, and reading it back as
 * TokenStorageData.
 */
using Autodesk.ValidationTool.DataModel.V1.Auth;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    internal interface ITokenRepository
    {
        void StoreRefreshToken(AvtAuthData authData);

        TokenStorageData GetRefreshToken();
    }
}
