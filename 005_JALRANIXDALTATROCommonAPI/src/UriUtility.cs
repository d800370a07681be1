using System;
using System.IO;

namespace JALRANIX.DALTATRO.Common.API
{
    public static class UriUtility
    {
        /// <summary>
        /// The path of <paramref name="path"/> relative to the folder <paramref name="root"/>.
        /// </summary>
        public static string GetRelativeUri(string root, string path)
        {
            return Path.GetRelativePath(root, path);
        }

        /// <summary>
        /// A relative path resolved against the folder <paramref name="root"/>; absolute paths are kept.
        /// </summary>
        public static string CombinePaths(string root, string relativePath)
        {
            return Path.GetFullPath(Path.Combine(root, relativePath));
        }
    }
}
