using OfficeOpenXml;
using System;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <inheritdoc cref="IExcelSheet" />
    public class ExcelSheetEPPlus : IExcelSheet
    {
        /// <summary>
        /// The sheet
        /// </summary>
        private readonly ExcelWorksheet _sheet;

        /// <inheritdoc cref="IExcelSheet" />
        public string Name
        {
            get => _sheet.Name;
            set => _sheet.Name = value;
        }

        /// <inheritdoc cref="IExcelSheet" />
        public T GetValue<T>(int row, int column)
        {
            var val = _sheet.GetValue<T>(row, column);
            // For string requests a null cell yields an empty string, so callers never see null
            // text; other types are passed through unchanged.
            return typeof(T) == typeof(string) ? (T) (object) ((object) val as string ?? string.Empty) : val;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelSheetEPPlus"/> class.
        /// </summary>
        /// <param name="sheet">The sheet.</param>
        /// <exception cref="T:System.ArgumentNullException">sheet - Argument cannot be null.</exception>
        public ExcelSheetEPPlus(ExcelWorksheet sheet)
        {
            _sheet = sheet ?? throw new ArgumentNullException("sheet");
        }
    }
}
