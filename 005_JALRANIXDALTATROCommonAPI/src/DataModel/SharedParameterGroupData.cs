/*
 * A named group of shared parameters. Its Parameters list starts empty and is filled by other
 * code.
 */
using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
	public class SharedParameterGroupData
	{
		public string Name { get; }
		public List<SharedParameterData> Parameters { get; }

		public SharedParameterGroupData(string name)
		{
			Name = name ?? throw new ArgumentNullException(nameof(name));
			Parameters = new List<SharedParameterData>();
		}

		public static SharedParameterGroupData GetPlaceholderGroupData()
		{
			// The name comes from a localized resource. SharedParameterData's placeholder uses
			// this group, which starts with no parameters.
			return new SharedParameterGroupData(CommonResources.DefaultText_NoGroupsDefined);
		}
	}
}
