/*
 * Holds a partial edit of a customer, with separate sets for emails to add and emails to remove.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class EditCustomerRequestBase
    {
        public string Name { get; set; }

        /// <summary>
        /// Nullable, so a request that omits it can be told apart from one that sends false.
        /// </summary>
        public bool? AllowAllUsers { get; set; }

        public HashSet<string> AddValidEmails { get; set; } = new HashSet<string>();

        public HashSet<string> RemoveValidEmails { get; set; } = new HashSet<string>();
    }
}
