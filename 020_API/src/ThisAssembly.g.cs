using System;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
internal static class ThisAssembly {
    /// <summary>
    /// The version string set as AssemblyInformationalVersion.
    /// </summary>
    internal const string AssemblyInformationalVersion = "10.0.1+f14e4f4219";

    /// <summary>
    /// The assembly name.
    /// </summary>
    internal const string AssemblyName = "DALTATRO.SharedParameters.API";

    /// <summary>
    /// The value of the AssemblyConfiguration attribute.
    /// </summary>
    internal const string AssemblyConfiguration = "R2026";

    /// <summary>
    /// The value of the AssemblyFileVersion attribute.
    /// </summary>
    internal const string AssemblyFileVersion = "10.0.1.61774";

    /// <summary>
    /// The value of the AssemblyVersion attribute.
    /// </summary>
    internal const string AssemblyVersion = "10.0.0.0";

    /// <summary>
    /// The value of the AssemblyTitle attribute.
    /// </summary>
    internal const string AssemblyTitle = "DALTATRO.SharedParameters.API";

    /// <summary>
    /// The default namespace.
    /// </summary>
    internal const string RootNamespace = "JALRANIX.DALTATRO.SharedParameters.API";

    /// <summary>
    /// The git commit ID.
    /// </summary>
    internal const string GitCommitId = "f14e4f4219056c490eb6114f0ca78e222c85b43b";

    /// <summary>
    /// The git commit date.
    /// </summary>
    internal static readonly DateTime GitCommitDate = new DateTime(638774012900000000, DateTimeKind.Utc);

    /// <summary>
    /// The git commit author date.
    /// </summary>
    internal static readonly DateTime GitCommitAuthorDate = new DateTime(638774012900000000, DateTimeKind.Utc);

    /// <summary>
    /// Whether the build version is a pre-release.
    /// </summary>
    internal const bool IsPrerelease = false;

    /// <summary>
    /// Whether the build version is a public release.
    /// </summary>
    internal const bool IsPublicRelease = true;
}
