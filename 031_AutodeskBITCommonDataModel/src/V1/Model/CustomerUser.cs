/*
 * Extends the base user with its customer and a set of role strings. CreateClaimsIdentity builds
 * on the base identity and then appends customer, profile and role claims, so the base
 * constructor's values and the customer must be in place first. IsAdmin and the role claims both
 * read the same Roles set.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;

namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    public class CustomerUser : UserBase, IRoleUser
    {
        public CustomerUser(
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
            HashSet<string> roles) : base(
                id: id,
                userName: userName,
                email: email,
                firstName: firstName,
                lastName: lastName,
                isEmailVerified: isEmailVerified,
                is2FAEnabled: is2FAEnabled,
                language: language,
                countryCode: countryCode,
                profileImages: profileImages)
        {
            // A customer is required, but roles is stored without a null check, so a null set
            // reaches IsAdmin and CreateClaimsIdentity.
            Customer = customer ?? throw new ArgumentNullException(nameof(customer));
            Roles = roles;
        }

        public CustomerInfo Customer { get; }

        /// <summary>
        /// True when the set holds exactly "bit_admin", matched under the set's own comparer.
        /// </summary>
        public bool IsAdmin => Roles.Contains("bit_admin");

        //NOTE: roles array contains permissions.
        public HashSet<string> Roles { get; }

        public override ClaimsIdentity CreateClaimsIdentity(string scope, string jalranixAccessToken)
        {
            // The base builds the identity first, and the claims below are added after whatever it
            // put there.
            var claimsIdentity = base.CreateClaimsIdentity(scope, jalranixAccessToken);
            claimsIdentity.AddClaim(new Claim("customerid", Customer.Id));
            claimsIdentity.AddClaim(new Claim("customer_name", Customer.Name));
            claimsIdentity.AddClaim(new Claim("username", Username));
            claimsIdentity.AddClaim(new Claim("email", Email, "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress"));
            // bool.ToString yields "True" or "False", tagged with the XML Schema boolean value
            // type.
            claimsIdentity.AddClaim(new Claim("email_verified", IsEmailVerified.ToString(), "http://www.w3.org/2001/XMLSchema#boolean"));
            claimsIdentity.AddClaim(new Claim("language", Language));
            // Each role becomes a claim of the standard role claim type that ClaimsIdentity uses
            // by default for role checks. An empty set adds no role claims.
            foreach (var role in Roles)
            {
                claimsIdentity.AddClaim(
                    new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/role", role));
            }
            return claimsIdentity;
        }
    }
}
