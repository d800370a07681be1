#pragma warning disable
using System;


[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
internal static class ThisAssembly
{
    internal const string AssemblyVersion = @"10.0.0.0";
    internal const string AssemblyFileVersion = @"10.0.1.61774";
    internal const string AssemblyInformationalVersion = @"10.0.1+f14e4f4219";
    internal const string AssemblyName = @"DALTATRO.ModelChecker.Configurator";
    internal const string AssemblyTitle = @"DALTATRO.ModelChecker.Configurator";
    internal const string RootNamespace = @"JALRANIX.DALTATRO.ModelChecker.Configurator";
    internal const string GitCommitId = @"f14e4f4219056c490eb6114f0ca78e222c85b43b";
    /// <summary>
    /// The commit dates are built from a tick count in UTC. Because they are static readonly rather
    /// than const, they are set when the class is first used.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(638774012900000000, global::System.DateTimeKind.Utc);
    internal static readonly global::System.DateTime GitCommitAuthorDate = new global::System.DateTime(638774012900000000, global::System.DateTimeKind.Utc);
    /// <summary>
    /// These flags are constants, so any check against them is settled when compiling.
    /// </summary>
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = true;
    internal const string AssemblyConfiguration = @"R2025";
}
