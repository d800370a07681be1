using System;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.StandardizedData.API.DataModel
{
    /// <summary>
    /// Represents the result of parsing an Excel file.
    /// </summary>
    public class ExcelParseResult
    {
        /// <summary>
        /// Gets the list of classification systems.
        /// </summary>
        public List<ClassificationSystem> Systems { get; }

        /// <summary>
        /// Gets the list of errors encountered during the parsing process.
        /// </summary>
        public List<Exception> Errors { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelParseResult"/> class.
        /// </summary>
        public ExcelParseResult()
        {
            // Both lists start empty and are get-only, so callers add to these instances and
            // neither is ever null.
            Systems = new List<ClassificationSystem>();
            Errors = new List<Exception>();
        }
    }
}
