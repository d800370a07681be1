/*
 * Holds a user's authentication state in immutable form: the user, the token expiry, the jalranix
 * access token, the refresh token with its own expiry, and the scope. Every value is fixed in the
 * constructor behind a get-only property. UserId reads through to User.Id, so a null user makes it
 * throw. IsExpired checks only the auth token expiry; the refresh token expiry is never consulted.
 */
using Autodesk.BIT.Common.DataModel.V1.Model;

namespace Autodesk.BIT.Common.DataModel.V1.Auth;

public abstract class AuthDataBase<TUser> where TUser : UserBase
{
    protected AuthDataBase(TUser user, DateTime authTokenExpiry, 
        string jalranixAccessToken, string refreshToken, DateTime refreshTokenExpiry, string scope)
    {
        User = user;
        AuthTokenExpiry = authTokenExpiry;
        JalranixAccessToken = jalranixAccessToken;
        RefreshToken = refreshToken;
        RefreshTokenExpiry = refreshTokenExpiry;
        Scope = scope;
    }

    public string UserId => User.Id;
    public TUser User { get; }
    public DateTime AuthTokenExpiry { get; }
    public string JalranixAccessToken { get; }
    public string RefreshToken { get; }
    public DateTime RefreshTokenExpiry { get; }
    public string Scope { get; }

    public void Deconstruct(out TUser user,
        out DateTime authTokenExpiry, out string jalranixAccessToken,
        out string refreshToken, out DateTime refreshTokenExpiry, out string scope)
    {
        user = User;
        authTokenExpiry = AuthTokenExpiry;
        jalranixAccessToken = JalranixAccessToken;
        refreshToken = RefreshToken;
        refreshTokenExpiry = RefreshTokenExpiry;
        scope = Scope;
    }

    /// <summary>
    /// ToUniversalTime treats an Unspecified-kind value as local time, so such expiries are shifted
    /// by the machine's offset. An expiry exactly equal to now still counts as not expired.
    /// </summary>
    public bool IsExpired() => AuthTokenExpiry.ToUniversalTime() < DateTime.UtcNow;
}
