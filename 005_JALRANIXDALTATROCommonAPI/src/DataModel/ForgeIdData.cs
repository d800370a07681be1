using System;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
	/// <summary>
	/// A class containing helper functions for the new Autodesk Forge Ids.
	/// https://forge.autodesk.com/blog/moving-autodesk-spec-units
	/// </summary>
	public class ForgeIdData
	{
		/// <summary>
		/// The Group Id - this would be e.g. "autodesk.spec.aecmodel:"
		/// </summary>
		public string Group { get; }
		/// <summary>
		/// The Type Id - this would be e.g. "length"
		/// </summary>
		public string Type { get; }
		/// <summary>
		/// The version - this would be e.g. "2.0.0"
		/// </summary>
		public string Version { get; }
		/// <summary>
		/// The constructor for the objects.
		/// </summary>
		public ForgeIdData(string group, string type, string version)
		{
			Group = group;
			Type = type;
			Version = version;
		}
		/// <summary>
		/// This method parses a correctly formed Type ID that follows the Forge convention.
		/// </summary>
		/// <param name="id">The id to parse.</param>
		/// <returns></returns>
		public static ForgeIdData FromTypeId(string id)
		{
			// Expects "group:type-version". If there is no ':' or no '-', indexing throws
			// IndexOutOfRangeException.
			var first = id.Split(':');
			// Splits on every '-', so a type containing '-' would push its tail into the version.
			var second = first[1].Split('-');
			return new ForgeIdData(first[0], second[0], second[1]);
		}

		/// <summary>
		/// Get whether this is a valid Forge Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>bool</returns>
		public static bool IsForgeIdFormatted(string id)
		{
			// Only checks that the string starts with "autodesk" and contains both separators,
			// which is the minimum FromTypeId needs.
			return id.StartsWith("autodesk") && id.Contains(":") && id.Contains("-");
		}
		/// <summary>
		/// The full Type Id, which has a format like 'autodesk.spec:length-2.0.0'
		/// </summary>
		public override string ToString()
		{
			// Produces the same layout that FromTypeId parses, for example
			// "autodesk.spec:length-2.0.0".
			return $"{Group}:{Type}-{Version}";
		}
	}
}
