#pragma warning disable
#nullable enable
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
internal static class ThisAssembly
{
    /// <summary>
    /// The version of the assembly.
    /// </summary>
    internal const string AssemblyVersion = @"10.0.0.0";
    /// <summary>
    /// The informational version of the assembly.
    /// </summary>
    internal const string AssemblyInformationalVersion = @"10.0.1+f14e4f4219";
    /// <summary>
    /// The file version of the assembly.
    /// </summary>
    internal const string AssemblyFileVersion = @"10.0.1.61774";
    /// <summary>
    /// The configuration of this build.
    /// </summary>
    internal const string AssemblyConfiguration = @"R2026";

    /// <summary>
    /// The assembly title.
    /// </summary>
    internal const string AssemblyTitle = @"DALTATRO.SharedParameters.Core";
    /// <summary>
    /// The assembly name.
    /// </summary>
    internal const string AssemblyName = @"DALTATRO.SharedParameters.Core";
    /// <summary>
    /// The root namespace.
    /// </summary>
    internal const string RootNamespace = @"JALRANIX.DALTATRO.SharedParameters.Core";

    /// <summary>
    /// The git commit ID.
    /// </summary>
    internal const string GitCommitId = @"f14e4f4219056c490eb6114f0ca78e222c85b43b";

    /// <summary>
    /// The git commit author date.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitAuthorDate = new global::System.DateTime(638774012900000000L, global::System.DateTimeKind.Utc);
    /// <summary>
    /// The git commit date.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(638774012900000000L, global::System.DateTimeKind.Utc);

    /// <summary>
    /// A value indicating whether the release is publicly released.
    /// True for public releases, and for Debug builds.
    /// </summary>
    internal const bool IsPublicRelease = true;

    /// <summary>
    /// A value indicating whether this build is a release build.
    /// </summary>
    internal const bool IsPrerelease = false;
}
