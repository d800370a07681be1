/*
 * Holds a shared parameter file's path and groups. DisplayPath shows the path relative to a chosen
 * root when one applies.
 */
using System;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
	public class SharedParameterFileData
	{
		private string _relativeRoot;
		public string FilePath { get; }
		public List<SharedParameterGroupData> Groups { get; }
		public string DisplayPath
		{
			get
			{
				if (!String.IsNullOrWhiteSpace(_relativeRoot))
				{
					// UriUtility.GetRelativeUri computes the path relative to the root kept by
					// SetDisplayRootPath.
					return UriUtility.GetRelativeUri(_relativeRoot, FilePath);
				}
				return FilePath;
			}
		}
		public SharedParameterFileData(string filePath)
		{
			FilePath = filePath ?? throw new ArgumentNullException(nameof(filePath));
			Groups = new List<SharedParameterGroupData>();
		}
		public void SetDisplayRootPath(string rootDirectory)
		{
			// Keeps the root only if FilePath begins with it. For example, root "C:\Params" keeps
			// "C:\Params\a.txt" relative, while root "D:\" clears the root so the full path is
			// shown.
			_relativeRoot = FilePath.StartsWith(rootDirectory) ? rootDirectory : null;
		}
	}
}
