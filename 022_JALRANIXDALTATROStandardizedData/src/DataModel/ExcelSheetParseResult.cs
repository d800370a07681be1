using System;
using System.Collections.ObjectModel;

namespace JALRANIX.DALTATRO.StandardizedData.API.DataModel
{
    /// <summary>
    /// Represents the result of parsing a worksheet.
    /// </summary>
    public class ExcelSheetParseResult
    {
        /// <summary>
        /// Gets the classification system.
        /// </summary>
        public ClassificationSystem System { get; }

        /// <summary>
        /// Gets the list of errors encountered during the parsing process.
        /// </summary>
        public ObservableCollection<Exception> Errors { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelSheetParseResult"/> class.
        /// </summary>
        public ExcelSheetParseResult(ClassificationSystem system)
        {
            // A sheet result always carries a system. Null is rejected at construction, so
            // consumers can read System without a null check.
            System = system ?? throw new ArgumentNullException(nameof(system));
            // Being observable, the list raises change notifications to bindings as errors are
            // added after construction.
            Errors = new ObservableCollection<Exception>();
        }
    }
}
