namespace Autodesk.ValidationTool.DataModel.V1.Model
{
    using System.Collections.Generic;
    using Autodesk.BIT.Common.DataModel.V1.Model;

    /// <summary>
    ///     Defines a user entity.
    /// </summary>
    public class User : CustomerUser
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="User"/> class.
        /// </summary>
        /// <param name="id">The user id.</param>
        /// <param name="customer">The customer of this user.</param>
        /// <param name="userName">The user's user name.</param>
        /// <param name="email">The user's email.</param>
        /// <param name="firstName">The user's first name.</param>
        /// <param name="lastName">The user's last name.</param>
        /// <param name="isEmailVerified">Whether email is verified or not.</param>
        /// <param name="is2FAEnabled">Whether 2FA is enabled or not.</param>
        /// <param name="language">The preferred language for this user.</param>
        /// <param name="countryCode">The preferred country code for this user.</param>
        /// <param name="profileImages">Hyperlinks to the user's profile images.</param>
        /// <param name="roles">The list of roles associated with this user.</param>
        public User(
            string id,
            CustomerInfo customer,
            string userName,
            string email,
            string firstName,
            string lastName,
            bool isEmailVerified,
            bool is2FAEnabled,
            string language,
            string countryCode,
            UserProfileImages profileImages,
            HashSet<string> roles) 
        : base(
            id,
            customer,
            userName,
            email,
            firstName,
            lastName,
            isEmailVerified,
            is2FAEnabled,
            language,
            countryCode,
            profileImages,
            roles)
        {
        }
    }
}
