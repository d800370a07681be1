/*
 * Holds a cron-based run schedule with optional start and end dates, a run cap and a pause flag;
 * every value stays settable after construction.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model;

public class Schedule
{
    public string CronString { get; set; } = string.Empty;
    public Schedule() { }
    /// <summary>
    /// Only the cron string is checked here; the parameterless constructor and the setters accept
    /// an empty cron string.
    /// </summary>
    public Schedule(string cronString, DateTime? startDate, DateTime? endDate, int maxRuns, bool isPaused)
    {
        if (string.IsNullOrWhiteSpace(cronString))
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(cronString));

        CronString = cronString;
        StartDate = startDate;
        EndDate = endDate;
        MaxRuns = maxRuns;
        IsPaused = isPaused;
    }

    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int MaxRuns { get; set; }
    public bool IsPaused { get; set; }
}
