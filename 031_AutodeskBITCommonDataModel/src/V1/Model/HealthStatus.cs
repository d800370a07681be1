/*
 * Serves version and build information from ApplicationInfo together with the current UTC time,
 * for a health response.
 */
using System;
using JetBrains.Annotations;

namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class HealthStatus
    {
        public string AssemblyVersion => ApplicationInfo.CurrentApplicationVersion?.ToString();
        public string FileVersion => ApplicationInfo.FileVersion;
        public string ProductVersion => ApplicationInfo.ProductVersion;
        public DateTime BuildDateTime => ApplicationInfo.BuildDateTime;
        /// <summary>
        /// Computed on each read, so every serialization reports the time of that read.
        /// </summary>
        public DateTime RequestDate => DateTime.UtcNow;
    }
}
