/*
 * Declares how a single worksheet becomes a classification system: its function and title are read
 * from the sheet, then LoadFromSheet fills the given system and returns a parse result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    /// <summary>
    /// Reads one classification system from its worksheet.
    /// </summary>
    public interface IClassificationSystemService
    {
        SystemFunctions GetFunction(IExcelSheet sheet);

        string GetTitle(IExcelSheet sheet);

        Task<ExcelSheetParseResult> LoadFromSheet(IExcelSheet sheet, ClassificationSystem system, List<ClassificationSystem> allSystems);
    }
}
