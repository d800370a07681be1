using global::System;

/// <summary>
/// Build-time constants describing this binary; regenerated on every build, so edits here do not
/// persist.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
internal static class ThisAssembly
{
    /// <summary>The configuration used to build this binary.</summary>
    internal const string AssemblyConfiguration = "R2026";
    /// <summary>The version associated with the file system of this assembly.</summary>
    internal const string AssemblyFileVersion = "10.0.1.61774";
    /// <summary>The informational version of the assembly</summary>
    internal const string AssemblyInformationalVersion = "10.0.1+f14e4f4219";
    /// <summary>The assembly name.</summary>
    internal const string AssemblyName = "DALTATRO.StandardizedData.RevitAPI";
    /// <summary>The title of the assembly.</summary>
    internal const string AssemblyTitle = "DALTATRO.StandardizedData.RevitAPI";
    /// <summary>The four-part version of the assembly (Major.Minor.Build.Revision).</summary>
    internal const string AssemblyVersion = "10.0.0.0";
    /// <summary>The full Git commit ID of the most recent commit.</summary>
    internal const string GitCommitId = "f14e4f4219056c490eb6114f0ca78e222c85b43b";
    /// <summary>
    /// Both flags are fixed at build time and can be used in constant expressions to branch on
    /// release builds.
    /// </summary>
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = true;
    /// <summary>
    /// Stored as UTC ticks so the value needs no parsing and does not depend on the machine's time
    /// zone.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitDate = new DateTime(638774012900000000L, DateTimeKind.Utc);
    /// <summary>The date the commit was authored, as <see cref="DateTime"/>.</summary>
    internal static readonly global::System.DateTime GitCommitAuthorDate = new DateTime(638774012900000000L, DateTimeKind.Utc);
    /// <summary>The namespace of the project, as declared during the build in the .targets file.</summary>
    internal const string RootNamespace = "JALRANIX.DALTATRO.StandardizedData.Revit.API";
}
