namespace JALRANIX.DALTATRO.Common.API.Services
{
	/// <summary>
	/// A generic repository used for storing strings that doesn't need the additional structure of a more comprehensive repository.
	/// </summary>
	public interface IGenericValueRepository
	{
		/// <summary>
		/// Get the previously stored value as a string.
		/// </summary>
		/// <returns>The stored string.</returns>
		string GetStoredValue();
		/// <summary>
		/// Store a string value for later retrieval.
		/// </summary>
		/// <param name="value">String to be stored.</param>
		void StoreValue(string value);
	}
}
