/*
 * Values 0 to 7 are explicit; None (0) is what an unset field holds.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    public enum JobStatusType
    {
        None = 0,
        Scheduled = 1,
        Running = 2,
        Paused = 3,
        Completed = 4,
        Error = 5,
        PostProcessing = 6,
        PartiallyCompleted = 7,
    }
}
