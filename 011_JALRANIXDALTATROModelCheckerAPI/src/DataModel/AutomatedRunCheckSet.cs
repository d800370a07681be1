/*
 * Describes one check set to run on a model, with optional HTML and Excel export targets and a
 * link-check flag; its path is required.
 */
using System;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    public class AutomatedRunCheckSet
    {
        public string CheckSetPath { get; }
        public bool ExportHtml { get; set; }
        public bool ExportExcel { get; set; }
        public string HtmlExportFolder { get; set; }
        public string ExcelExportPath { get; set; }
        public bool CheckLinks { get; set; }
        
        /// <summary>
        /// True only for the exact, case-sensitive marker "*Attached*"; any other value is treated
        /// as a check-set path.
        /// </summary>
        public bool IsAttachedCheckSet => CheckSetPath == "*Attached*";
        
        public AutomatedRunCheckSet(string filePath)
        {
            CheckSetPath = filePath ?? throw new ArgumentNullException(nameof(filePath));
        }
    }
}
