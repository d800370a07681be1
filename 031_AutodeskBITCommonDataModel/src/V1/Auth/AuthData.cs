/*
 * Adds the auth token string to the shared auth record: expiry, refresh data and scope stay on the
 * base, and only the token itself lives on this derived type. Its seven-value Deconstruct puts the
 * token second, after the user, so callers can tuple-unpack the whole record in one step.
 */
using Autodesk.BIT.Common.DataModel.V1.Model;

namespace Autodesk.BIT.Common.DataModel.V1.Auth;

public class AuthData<TUser> : AuthDataBase<TUser> where TUser : UserBase
{
    public AuthData(TUser user, string authToken, DateTime authTokenExpiry, 
        string jalranixAccessToken, string refreshToken, DateTime refreshTokenExpiry, string scope) 
        : base(user, authTokenExpiry, jalranixAccessToken, refreshToken, refreshTokenExpiry, scope)
        => AuthToken = authToken;

    public string AuthToken { get; }

    /// <summary>
    /// Out parameters follow the constructor's order; reordering them would silently swap
    /// same-typed strings or dates wherever callers deconstruct by position.
    /// </summary>
    public void Deconstruct(out TUser user, out string authToken, 
        out DateTime authTokenExpiry, out string jalranixAccessToken,
        out string refreshToken, out DateTime refreshTokenExpiry, out string scope)
    {
        user = User;
        authToken = AuthToken;
        authTokenExpiry = AuthTokenExpiry;
        jalranixAccessToken = JalranixAccessToken;
        refreshToken = RefreshToken;
        refreshTokenExpiry = RefreshTokenExpiry;
        scope = Scope;
    }
}
