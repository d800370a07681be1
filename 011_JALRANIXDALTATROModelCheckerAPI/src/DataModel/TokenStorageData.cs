/*
 * Keeps a refresh token, its expiry time and a user ID immutably. Unlike the constructors in the
 * other data classes, this one accepts nulls unchecked.
 */
using System;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    internal class TokenStorageData
    {
        public string RefreshToken { get; }
        public DateTime RefreshTokenExpiry { get; }
        public string UserId { get; }

        public TokenStorageData(string refreshToken, DateTime refreshTokenExpiry, string userId)
        {
            RefreshToken = refreshToken;
            RefreshTokenExpiry = refreshTokenExpiry;
            UserId = userId;
        }
    }
}
