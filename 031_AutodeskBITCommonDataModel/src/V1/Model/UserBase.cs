/*
 * Immutable user profile that can turn itself into a claims identity for the user's id and a given
 * scope, optionally carrying an access token.
 */
using System.Security.Claims;
using System.Security.Principal;

namespace Autodesk.BIT.Common.DataModel.V1.Model;

public class UserBase
{
    /// <summary>
    /// Only the id, user name and email must be non-blank; the other strings pass through
    /// unchecked, and a null image set becomes an empty one whose sizes are all null.
    /// </summary>
    public UserBase(string id, string userName, string email, string firstName, string lastName,
        bool isEmailVerified, bool is2FAEnabled, string language, string countryCode, UserProfileImages profileImages)
    {
        if (string.IsNullOrWhiteSpace(id)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(id));
        if (string.IsNullOrWhiteSpace(userName)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(userName));
        if (string.IsNullOrWhiteSpace(email)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(email));

        Id = id;
        Username = userName;
        Email = email;
        FirstName = firstName;
        LastName = lastName;
        IsEmailVerified = isEmailVerified;
        Is2FAEnabled = is2FAEnabled;
        Language = language;
        CountryCode = countryCode;
        ProfileImages = profileImages ?? new UserProfileImages();
    }

    public string Id { get; }
    public string Username { get; }
    public string Email { get; }
    public string FirstName { get; }
    public string LastName { get; }
    public bool IsEmailVerified { get; }
    public bool Is2FAEnabled { get; }
    public string Language { get; }
    public string CountryCode { get; }
    public UserProfileImages ProfileImages { get; }

    /// <summary>
    /// Returns a GenericIdentity named by Id that carries the userid and scope claims, plus the
    /// token claim when one is given.
    /// </summary>
    public virtual ClaimsIdentity CreateClaimsIdentity(string scope, string jalranixAccessToken)
    {
        List<Claim> claims = new List<Claim>
        {
            new("userid", this.Id),
            new("scope", scope)
        };

        // The access token claim is added only when the token is non-blank, so callers must not
        // assume "jalranix_token" is present.
        if (!string.IsNullOrWhiteSpace(jalranixAccessToken))
            claims.Add(new Claim("jalranix_token", jalranixAccessToken));

        // Each call builds a new identity and claim list, so callers may add to the result without
        // affecting later calls.
        GenericIdentity result = new GenericIdentity(this.Id);
        result.AddClaims(claims);
        return result;
    }
}
