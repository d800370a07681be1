/*
 * Holds a configuration's parameter settings in a list created empty at construction and never
 * replaced.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.SharedParameters.API.DataModel;

public class SharedParameterConfiguration : ConfigurationBase
{
	public List<ParameterSetting> Parameters { get; }

	public SharedParameterConfiguration()
	{
		Parameters = new List<ParameterSetting>();
	}
}
