/*
 * Carries the input for creating a customer and serves both deserializers and direct construction.
 */
using System.Collections.Generic;

using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class CreateCustomerRequestBase
    {
        public string EmailDomain { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public HashSet<string> ValidEmails { get; set; } = new HashSet<string>();

        /// <summary>
        /// The parameterless constructor leaves the defaults, an empty domain and name and an empty
        /// set.
        /// </summary>
        public CreateCustomerRequestBase()
        {
        }

        public CreateCustomerRequestBase(string emailDomain, string name, IEnumerable<string> validEmails, bool allowAllUsers)
        {
            EmailDomain = emailDomain;
            Name = name;
            // Adds to the set created by the initializer, so duplicate emails collapse. A null
            // sequence throws ArgumentNullException.
            ValidEmails.UnionWith(validEmails);
            AllowAllUsers = allowAllUsers;
        }

        public bool AllowAllUsers { get; set; }
    }
}
