/*
 * Opens a workbook from a file path asynchronously for reading.
 */
using System.Threading.Tasks;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    public interface IExcelFileService
    {
        Task<IExcelFile> ReadFile(string filePath);
    }
}
