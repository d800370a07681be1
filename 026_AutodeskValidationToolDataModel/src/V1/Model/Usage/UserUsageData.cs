namespace Autodesk.ValidationTool.DataModel.V1.Model.Usage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.BIT.Common.DataModel.V1.Model.Usage;

    /// <summary>
    /// The usage data class for a user.
    /// </summary>
    public class UserUsageData : UserUsageDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserUsageData"/> class.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="username">The user name.</param>
        /// <param name="jobUsageDatas">The list of <see cref="JobUsageData"/> instances.</param>
        public UserUsageData(string userId, string username, IReadOnlyList<JobUsageData> jobUsageDatas) 
        : base(userId, username, jobUsageDatas)
        {
            // Only the list is checked; the user id and name may be null or empty, unlike the
            // customer level.
            if (jobUsageDatas is null)
            {
                throw new ArgumentNullException(nameof(jobUsageDatas));
            }
            
            // Copied, so CheckCount sums a snapshot; an empty list gives zero. Sums are checked
            // int arithmetic, so each total here and above throws on overflow.
            this.JobUsageDatas = jobUsageDatas.ToList();
        }

        /// <summary>
        /// Gets the count of checks for this user.
        /// </summary>
        public int CheckCount => JobUsageDatas.Sum(j => j.CheckCount);

        /// <summary>
        /// Gets the list of job usage data.
        /// </summary>
        public IReadOnlyList<JobUsageData> JobUsageDatas { get; }
    }
}
