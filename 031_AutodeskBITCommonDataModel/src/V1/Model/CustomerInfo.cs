/*
 * Holds a customer's id, display name, set of valid emails and all-users flag, and rejects a
 * missing id or name.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    public class CustomerInfo
    {
        public CustomerInfo(string id, string name, HashSet<string> validEmails, bool allowAllUsers)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentException($@"'{nameof(id)}' cannot be null or whitespace", nameof(id));
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException($@"'{nameof(name)}' cannot be null or whitespace", nameof(name));
            }

            Id = id;
            Name = name;
            // The set is kept as given, so changes made by the caller stay visible here. It may be
            // empty but not null.
            ValidEmails = validEmails ?? throw new ArgumentNullException(nameof(validEmails));
            AllowAllUsers = allowAllUsers;
        }

        public string Id { get; }

        public string Name { get; }

        /// <summary>
        /// Derived on each read from Id. For example, an Id of "ABC" gives "abc".
        /// </summary>
        public string EmailDomain => Id.ToLowerInvariant();

        public HashSet<string> ValidEmails { get; }

        public bool AllowAllUsers { get; }
    }
}
