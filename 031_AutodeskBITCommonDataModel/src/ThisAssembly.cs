namespace Autodesk.BIT.Common.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal static class ThisAssembly
    {
        /// <summary>
        /// The version of the assembly specified in the Version.json file.
        /// </summary>
        internal const string AssemblyFileVersion = "9.1.3.42845";

        /// <summary>
        /// The informational version of the assembly, possibly including semver build metadata.
        /// </summary>
        internal const string AssemblyInformationalVersion = "9.1.3+a75d30e5b7";

        /// <summary>
        /// The value of the AssemblyVersionAttribute applied to the assembly, and the default value of the AssemblyFileVersionAttribute.
        /// </summary>
        internal const string AssemblyVersion = "9.1.0.0";

        /// <summary>
        /// The name specified in the version.json file.
        /// </summary>
        internal const string AssemblyName = "Autodesk.BIT.Common.DataModel";

        /// <summary>
        /// The title specified in the version.json file.
        /// </summary>
        internal const string AssemblyTitle = "Autodesk.BIT.Common.DataModel";

        /// <summary>
        /// The configuration of the assembly, e.g. "Debug" or "Release".
        /// </summary>
        internal const string AssemblyConfiguration = "Debug";

        /// <summary>
        /// The default namespace specified in the version.json file, possibly null.
        /// </summary>
        internal const string RootNamespace = "Autodesk.BIT.Common.DataModel";

        /// <summary>
        /// The commit ID of the HEAD commit of the repository.
        /// </summary>
        internal const string GitCommitId = "a75d30e5b71f2409c009a27e47c81332ce86ec42";

        /// <summary>
        /// The commit date of the HEAD commit of the repository.
        /// </summary>
        internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(638229659860000000L, global::System.DateTimeKind.Utc);

        /// <summary>
        /// A value indicating whether the repository has no uncommitted changes.
        /// </summary>
        internal const bool IsPublicRelease = true;

        /// <summary>
        /// A value indicating whether the HEAD commit is marked as beta by version.json.
        /// </summary>
        internal const bool IsPrerelease = false;
    }
}
