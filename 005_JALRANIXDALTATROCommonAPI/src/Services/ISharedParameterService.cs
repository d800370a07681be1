using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
    /// <summary>
    /// A service for working with shared parameter files.
    /// </summary>
    public interface ISharedParameterService
    {
        /// <summary>
        /// Retrieve the content of a shared parameter file, including all groups and parameters within it.
        /// </summary>
        /// <param name="filePath">The full file path to the shared parameter file.</param>
        /// <returns>A SharedParameterFileData object containing the retrieved data.</returns>
        SharedParameterFileData GetSharedParameterData(string filePath);
        /// <summary>
        /// Write the given parameter data to the specified path - this method will overwrite any file present at the specified path.
        /// </summary>
        /// <param name="filePath">Full file path of the file to write.</param>
        /// <param name="parameters">IEnumerable of SharedParameterData, which is the content to write.</param>
        void WriteSharedParameterFile(string filePath, IEnumerable<SharedParameterData> parameters);
        /// <summary>
        /// Retrieve whether a given dataType supports a Guid Variation to match a selected RevitParameterGroup.
        /// </summary>
        /// <param name="dataType">The data type to evaluate.</param>
        /// <returns>A bool.</returns>
        bool DoesDataTypeAllowGroupVariation(string dataType);
    }
}
