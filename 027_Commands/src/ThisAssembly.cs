/// <summary>
/// Holds fixed build metadata for this assembly as constants: the configuration, the file,
/// informational and assembly versions, the names, the root namespace, the source commit id and the
/// release flags. The two DateTime fields are built from a tick count and marked as UTC. Every
/// member is internal, so only code inside this assembly can read them.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
internal static class ThisAssembly {
    internal const string AssemblyConfiguration = "R2026";
    internal const string AssemblyFileVersion = "10.0.1.61774";
    internal const string AssemblyInformationalVersion = "10.0.1+f14e4f4219";
    internal const string AssemblyName = "DALTATRO.SharedParameters.App";
    internal const string AssemblyTitle = "DALTATRO.SharedParameters.App";
    internal const string AssemblyVersion = "10.0.0.0";
    internal const string GitCommitId = "f14e4f4219056c490eb6114f0ca78e222c85b43b";
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = true;
    internal const string RootNamespace = "JALRANIX.DALTATRO.SharedParameters.Revit";

    internal static readonly global::System.DateTime GitCommitAuthorDate = new global::System.DateTime(638774012900000000L, global::System.DateTimeKind.Utc);
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(638774012900000000L, global::System.DateTimeKind.Utc);
}
