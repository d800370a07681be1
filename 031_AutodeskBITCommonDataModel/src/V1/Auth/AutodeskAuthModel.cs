/*
 * Positional records with value equality that carry request fields for authentication and token
 * refresh.
 */
using System.Security.Principal;

namespace Autodesk.BIT.Common.DataModel.V1.Auth
{
    public record AuthRequest(string Code, string TokenId, string CallbackUrl);
    public record RefreshTokenRequest(string UserId, string RefreshToken);
}
