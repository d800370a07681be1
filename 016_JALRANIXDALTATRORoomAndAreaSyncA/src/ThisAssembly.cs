using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

[ExcludeFromCodeCoverage]
[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
internal static class ThisAssembly {
    internal static readonly DateTime GitCommitDate = new DateTime(638774012900000000L, DateTimeKind.Utc);
    internal const string AssemblyFileVersion = "10.0.1.61774";
    internal const string AssemblyInformationalVersion = "10.0.1+f14e4f4219";
    internal const string AssemblyName = "DALTATRO.RoomAndAreaSync.API";
    internal const string AssemblyTitle = "DALTATRO.RoomAndAreaSync.API";
    internal const string AssemblyVersion = "10.0.0.0";
    internal const string GitCommitId = "f14e4f4219056c490eb6114f0ca78e222c85b43b";
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = true;
    internal const string RootNamespace = "JALRANIX.DALTATRO.RoomAndAreaSync.API";
    internal static readonly DateTime GitCommitAuthorDate = new DateTime(638774012900000000L, DateTimeKind.Utc);
    internal const string AssemblyConfiguration = "R2026";
}
