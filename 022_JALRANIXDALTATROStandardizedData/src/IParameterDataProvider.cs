using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    /// <summary>
    /// Code to provide parameter data from the Excel sheet
    /// </summary>
    public interface IParameterDataProvider
    {
        /// <summary>
        /// Convert parameters sheet into data
        /// </summary>
        /// <param name="file">Excel Parameters file to read</param>
        /// <returns>List of shared parameters</returns>
        IEnumerable<SharedParameterGroupDataTextFile> GetParameters(IExcelFile file);

        /// <summary>
        /// Get binding requirements for parameters based on systems defined in the excel file
        /// </summary>
        Dictionary<SharedParameterDataTextFile, List<SystemFunctions>> GetParameterBindingRequirements(IEnumerable<SharedParameterDataTextFile> parameters, IExcelFile file);
        
        /// <summary>
        /// Get binding requirements for the specified parameters based on systems defined in the excel file
        /// </summary>
        Dictionary<SharedParameterDataTextFile, List<SystemFunctions>> GetParameterBindingRequirements(IEnumerable<SharedParameterDataTextFile> parameters, Dictionary<SystemFunctions, List<string>> parameterRequirements);

        /// <summary>
        /// Get parameter requirements for each system
        /// </summary>
        Dictionary<SystemFunctions, List<string>> GetParametersRequiredBySystems(IExcelFile file);
    }
}
