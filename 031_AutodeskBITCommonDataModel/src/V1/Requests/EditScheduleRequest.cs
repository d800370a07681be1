/*
 * Holds a schedule edit. The clear flags are separate from the dates, because a null date alone
 * cannot signal removal.
 */
using System;

namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    public class EditScheduleRequest
    {
        public string CronString { get; set; }

        public DateTime? StartDate { get; set; }

        public bool ClearStartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public bool ClearEndDate { get; set; }

        public int? MaxRuns { get; set; }
    }
}
