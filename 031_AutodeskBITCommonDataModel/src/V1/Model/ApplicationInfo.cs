/*
 * Reads version details from the executing assembly once, in the static constructor, and holds
 * them in read-only fields for the life of the process. HealthStatus exposes these fields.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    public static class ApplicationInfo
    {
        public static readonly Version CurrentApplicationVersion;
        public static readonly string FileVersion;
        public static readonly string ProductVersion;
        public static readonly DateTime BuildDateTime;

        static ApplicationInfo()
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            CurrentApplicationVersion = executingAssembly.GetName().Version;
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(executingAssembly.Location);
            FileVersion = fileVersionInfo.FileVersion;
            ProductVersion = fileVersionInfo.ProductVersion;
            // This is the assembly file's last write time on disk in UTC, not a time stamped into
            // the assembly at build.
            BuildDateTime = File.GetLastWriteTimeUtc(executingAssembly.Location);
        }
    }
}
