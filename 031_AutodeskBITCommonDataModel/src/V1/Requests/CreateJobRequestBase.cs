/*
 * Carries the input for creating a job, with no validation and no defaults.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Autodesk.BIT.Common.DataModel.V1.Dto.Files;
using Autodesk.BIT.Common.DataModel.V1.Model;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

namespace Autodesk.BIT.Common.DataModel.V1.Requests
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class CreateJobRequestBase
    {
        public string Name { get; set; }

        /// <summary>
        /// Models and Directories have no initializer, so they stay null when a request omits them.
        /// </summary>
        public List<FileDto> Models { get; set; }

        public List<DirectoryDto> Directories { get; set; }

        public JobScheduleType JobScheduleType { get; set; }

        public Schedule Schedule { get; set; }

        /// <summary>
        /// Left null when the request has no one-time run time.
        /// </summary>
        public DateTime? RunOnceDateTime { get; set; }

        public bool Paused { get; set; } 
    }
}
