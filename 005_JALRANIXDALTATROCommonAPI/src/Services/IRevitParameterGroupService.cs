using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
    /// <summary>
    /// A service for retrieving Group Names and their supported versions.
    /// </summary>
    public interface IRevitParameterGroupService
    {
        /// <summary>
        /// An IEnumerable containing all of the Parameter Groups known.
        /// </summary>
        /// <returns>A series of RevitParameterGroupData Entries.</returns>
        List<RevitParameterGroupData> GetAllGroups();
        /// <summary>
        /// An IEnumerable containing all Parameter Groups that are visible in the Shared Parameter UI in Revit.
        /// </summary>
        /// <returns>A series of RevitParameterGroupData Entries.</returns>
        List<RevitParameterGroupData> GetAllUserVisibleGroups();
        /// <summary>
        /// An IEnumerable containing all Parameter Group entries for a specified Revit version.
        /// </summary>
        /// <param name="revitVersion"></param>
        /// <returns></returns>
        List<RevitParameterGroupData> GetRevitVersionGroups(int revitVersion);
        /// <summary>
        /// For a given Group report back what its storage value is, which is always specified as Revit 2023's value.
        /// </summary>
        /// <param name="revitVersionValue">The Revit value as returned by the Get**Revit** methods.</param>
        string GetStorageValue(string revitVersionValue);
        /// <summary>
        /// For a given storageValue, report back what its value should be for a given Revit version.
        /// </summary>
        /// <param name="storageValue">The storage value of the group.</param>
        /// <param name="revitVersion">The Revit version for which the result is desired.</param>
        /// <returns>The correct Revit value for the group for the specified version.</returns>
        string GetRevitValue(string storageValue, int revitVersion);
        /// <summary>
        /// Get the latest Id value for a given Group.
        /// </summary>
        /// <param name="storageValue">The name defined in the parameter group portion of the guid export.</param>
        string GetLatestId(string storageValue);
        /// <summary>
        /// Get the Revit Versions that this group is available in.
        /// </summary>
        /// <param name="storageValue">The storage value of the group.</param>
        List<int> GetRevitVersionsSupported(string storageValue);
    }
}
