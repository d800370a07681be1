/*
 * Holds a partial job edit in which each nullable member stays null when the request does not send
 * it.
 */
using System;
using JetBrains.Annotations;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class EditJobRequestBase
    {
        public string Name { get; set; }

        public JobScheduleType? JobScheduleType { get; set; }

        public EditScheduleRequest EditSchedule { get; set; }

        public DateTime? RunOnceDateTime { get; set; }

        public bool? PauseJob { get; set; }
    }
}
