/*
 * Wraps the shared AuthData<User> as a validation-tool type without adding fields. One constructor
 * copies an existing AuthData<User>, and the other takes each value directly and is marked for
 * both Newtonsoft.Json and System.Text.Json.
 */
using System;
using Autodesk.BIT.Common.DataModel.V1.Auth;
using Autodesk.ValidationTool.DataModel.V1.Model;

namespace Autodesk.ValidationTool.DataModel.V1.Auth;

public class AvtAuthData : AuthData<User>
{
    /// <summary>
    /// Copies the seven values in the JSON constructor's parameter order; a null authData throws
    /// NullReferenceException on the first property read.
    /// </summary>
    public AvtAuthData(AuthData<User> authData) : this(authData.User, authData.AuthToken, authData.AuthTokenExpiry,
        authData.JalranixAccessToken, authData.RefreshToken, authData.RefreshTokenExpiry, authData.Scope)
    {
    }

    [Newtonsoft.Json.JsonConstructor]
    [System.Text.Json.Serialization.JsonConstructor]
    public AvtAuthData(User user, string? authToken, DateTime authTokenExpiry, string? jalranixAccessToken,
        string? refreshToken,
        DateTime refreshTokenExpiry, string? scope)
        : base(user, authToken, authTokenExpiry, jalranixAccessToken, refreshToken, refreshTokenExpiry, scope)
    {
    }
}
