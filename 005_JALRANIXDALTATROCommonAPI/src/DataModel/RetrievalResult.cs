/*
 * Outcome of a configuration lookup: an error flag with its message, or the configurations that
 * were found.
 */
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
	public class RetrievalResult
	{
		public bool HasError { get; set; }
		public string ErrorMessage { get; set; }
		/// <summary>
		/// Has no initializer, so it stays null unless the producer sets it.
		/// </summary>
		public List<ConfigurationBase> ResultContent { get; set; }
	}
}
