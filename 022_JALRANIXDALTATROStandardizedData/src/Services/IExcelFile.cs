using System.Collections.Generic;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    /// <summary>
    /// An opened workbook.
    /// </summary>
    public interface IExcelFile
    {
        List<IExcelSheet> Sheets { get; }

        void Close();
    }
}
