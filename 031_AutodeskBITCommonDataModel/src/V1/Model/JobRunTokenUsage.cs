/*
 * Holds the token totals of a job run, and no check ties the three counts to each other.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    public class JobRunTokenUsage
    {
        public JobRunTokenUsage(int totalCost, int billedTokens, int refundedTokens)
        {
            TotalCost = totalCost;
            BilledTokens = billedTokens;
            RefundedTokens = refundedTokens;
        }

        public int TotalCost { get; }

        public int BilledTokens { get; }

        public int RefundedTokens { get; }
    }
}
