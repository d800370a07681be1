/*
 * Declares extraction of system groups from an opened workbook, with a progress event for callers.
 */
using System.Threading.Tasks;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    public interface ISystemExtractor
    {
        event ProgressChangedDelegate ProgressChanged;

        Task<ExcelParseResult> GetSystemGroups(IExcelFile file);
    }
}
