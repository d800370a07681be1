/*
 * Opens an existing workbook with EPPlus off the calling thread and returns it wrapped as an
 * IExcelFile, whose Close disposes the package.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using OfficeOpenXml;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <inheritdoc cref="IExcelFileService" />
    public class ExcelFileService : IExcelFileService
    {
        /// <inheritdoc cref="IExcelFileService" />
        public Task<IExcelFile> ReadFile(string filePath)
        {
            // These checks run synchronously, so a null or missing path throws to the caller
            // directly instead of faulting the returned task.
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }
            var fileInfo = new FileInfo(filePath);
            if (!fileInfo.Exists)
            {
                throw new InvalidOperationException("Excel file does not exist");
            }

            return Task.Run((Func<IExcelFile>)(() =>
                new ExcelFileEPPlus(new ExcelPackage(fileInfo))));
        }
    }
}
