/*
 * Read-only totals: a run count, a level and a run time in seconds.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage
{
    public interface IUsageDataBase
    {
        int JobRunCount { get; }

        UsageDataLevel Level { get; }

        double RunTimeSeconds { get; }
    }
}
