using System.CodeDom.Compiler;
using System.Reflection;
using System.Resources;

#pragma warning disable CS1591, CS8981, SA1648
[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
#if !SOURCE_GENERATION_ONLY
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#endif // !SOURCE_GENERATION_ONLY
internal static partial class ThisAssembly
{
    internal const string AssemblyConfiguration = "R2026";
    internal const string AssemblyFileVersion = "10.0.1.61774";
    internal const string AssemblyInformationalVersion = "10.0.1+f14e4f4219";
    internal const string AssemblyName = "DALTATRO.EquipmentData.API";
    internal const string AssemblyTitle = "DALTATRO.EquipmentData.API";
    internal const string AssemblyVersion = "10.0.0.0";
    internal const string GitCommitId = "f14e4f4219056c490eb6114f0ca78e222c85b43b";
    internal static readonly global::System.DateTime GitCommitAuthorDate = new global::System.DateTime(638774012900000000L, global::System.DateTimeKind.Utc);
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(638774012900000000L, global::System.DateTimeKind.Utc);
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = true;
    internal const string RootNamespace = "JALRANIX.DALTATRO.EquipmentData.API";
}
