using RD.Utility;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Files
{
    /// <summary>
    /// Paging position for a listing; both values are nullable, so a missing value means no page or
    /// no limit was given.
    /// </summary>
    public class ForgePageData
    {
        public ForgePageData(int? paginationToken, int? limit)
        {
            Limit = limit;
            PaginationToken = paginationToken;
        }

        #region --- Properties ---

        /// <summary>
        /// The starting index of the results.
        /// </summary>
        public int? PaginationToken { get; }

        /// <summary>
        /// The maximum number of results to return per page.
        /// </summary>
        public int? Limit { get; }

        #endregion
    }
}
