/*
 * Holds claim type names, role values and policy names as compile-time constants. Because they are
 * const, their values are copied into referencing assemblies at build time, so changing one
 * requires rebuilding those assemblies.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Auth
{
    /// <summary>
    /// Claim types we have issued
    /// </summary>
    public static class AuthClaims
    {
        public const string CustomerId = "customerid";

        public const string CustomerName = "customer_name";

        public static class AuthRoles
        {
            public const string Admin = "bit_admin";

            public const string UsageAccess = "bit_usage";

            public const string CustomerReadOnlyAccess = "bit_customer_read_only";
        }
    }

    public static class AuthPolicies
    {
        /// <summary>
        /// nameof yields "BITAdmin", so each policy name equals its own identifier, and renaming a
        /// field changes the string.
        /// </summary>
        public const string BITAdmin = nameof(BITAdmin);

        public const string BITUsage = nameof(BITUsage);

        public const string BITCustomerReadOnly = nameof(BITCustomerReadOnly);
    }

    /// <summary>
    /// Claim types issued by the platform
    /// </summary>
    public static class ForgeAuthClaims
    {
        public const string UserId = "userid";

        public const string Username = "username";

        public const string Scope = "scope";

        public const string JalranixToken = "jalranix_token";

        public const string Email = "email";

        public const string EmailVerified = "email_verified";

        public const string Language = "language";

        public const string Api = "api";
    }
}
