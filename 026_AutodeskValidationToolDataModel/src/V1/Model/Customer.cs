namespace Autodesk.ValidationTool.DataModel.V1.Model
{
    using System.Collections.Generic;
    using Autodesk.BIT.Common.DataModel.V1.Model;
    using JetBrains.Annotations;

    /// <summary>
    /// Defines a customer entity.
    /// </summary>
    [PublicAPI]
    public class Customer : CustomerInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Customer"/> class.
        /// </summary>
        /// <param name="id">The Customer id.</param>
        /// <param name="name">The Customer name.</param>
        /// <param name="reportBucketName">The report bucket name.</param>
        /// <param name="validEmails">The set of valid emails.</param>
        /// <param name="allowAllUsers">
        /// Indicates whether to allow any email user or only the ones in the <see cref="CustomerInfo.ValidEmails"/>.
        /// </param>
        public Customer(string id, string name, string reportBucketName, HashSet<string> validEmails, bool allowAllUsers) 
        : base(id, name, validEmails, allowAllUsers)
        {
            // Only the bucket name is stored here; id, name, the email set and the allow-all flag
            // are kept by the base class. The name is stored without validation.
            ReportBucketName = reportBucketName;
        }

        /// <summary>
        /// Get the report bucket name.
        /// </summary>
        public string ReportBucketName { get; }
    }
}
