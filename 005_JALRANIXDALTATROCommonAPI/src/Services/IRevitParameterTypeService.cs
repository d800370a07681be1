namespace JALRANIX.DALTATRO.Common.API.Services
{
    /// <summary>
    /// A service for translating Parameter Types across Revit versions.
    /// </summary>
    public interface IRevitParameterTypeService
    {
        /// <summary>
        /// For a given Parameter Type value, report back what its value is for the version 2022 and onwards.
        /// </summary>
        /// <param name="revitVersionValue">The value returned from the Get**Revit** methods.</param>
        /// <returns>The stored value, which should be the live value on 2022 and 2023.</returns>
        string GetStorageValue(string revitVersionValue);
        /// <summary>
        /// For a given storageValue on 2022+, report back what its value should be for a given Revit version.
        /// </summary>
        /// <param name="storageValue">The storage value of the Parameter Type.</param>
        /// <param name="revitVersion">The Revit version for which the result is desired.</param>
        /// <returns>The correct Revit value for the group for the specified version.</returns>
        string GetRevitValue(string storageValue, int revitVersion);
    }
}
