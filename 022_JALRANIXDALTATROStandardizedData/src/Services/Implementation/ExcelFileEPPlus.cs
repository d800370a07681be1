using System;
using System.Collections.Generic;
using System.Linq;
using OfficeOpenXml;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <inheritdoc cref="IExcelFile" />
    public class ExcelFileEPPlus : IExcelFile
    {
        /// <summary>
        /// The package
        /// </summary>
        private readonly ExcelPackage _package;
        
        /// <inheritdoc cref="IExcelFile" />
        public List<IExcelSheet> Sheets => _package.Workbook.Worksheets.Select(x => (IExcelSheet)new ExcelSheetEPPlus(x)).ToList();

        /// <inheritdoc cref="IExcelFile" />
        public void Close()
        {
            // Disposing the package releases the workbook; sheets obtained earlier wrap worksheets
            // of this disposed package.
            _package.Dispose();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelFileEPPlus"/> class.
        /// </summary>
        /// <param name="package">The package.</param>
        /// <exception cref="T:System.ArgumentNullException">package - Argument cannot be null.</exception>
        public ExcelFileEPPlus(ExcelPackage package)
        {
            // The package is owned by this wrapper from here on and is released by Close.
            _package = package ?? throw new ArgumentNullException("package");
        }
    }
}
