/*
 * Turns each sheet of a workbook into a classification system in two passes, reporting progress
 * through the ProgressChanged event. The first pass builds a bare system with a title and a
 * function for every sheet not in the ignored list, and records sheets without a valid function as
 * errors. The second pass asks the classification service to load each sheet, handing it the full
 * list of systems from the first pass. Errors are collected rather than thrown, and the workbook
 * is closed after every sheet has been processed.
 */
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <summary>
    /// Class with methods to convert an Excel sheet into classification system data
    /// </summary>
    public class SystemExtractor : ISystemExtractor
    {
        public event ProgressChangedDelegate? ProgressChanged;
        private readonly IClassificationSystemService _classificationSystemService;

        public SystemExtractor(IClassificationSystemService classificationSystemService)
        {
            _classificationSystemService = classificationSystemService ?? throw new ArgumentNullException(nameof(classificationSystemService));
        }

        public async Task<ExcelParseResult> GetSystemGroups(IExcelFile file)
        {
            var result = new ExcelParseResult();
            ProgressChanged?.Invoke(10, CMResources.ProgressSteps_Reading);
            var fullSystems = new Dictionary<IExcelSheet, ClassificationSystem>();
            foreach (var sheet in file.Sheets.Where(x => !Constants.IgnoredSheets.Any(s => s.Equals(x.Name, StringComparison.CurrentCultureIgnoreCase))))
            {
                var function = _classificationSystemService.GetFunction(sheet);
                if (function == Enums.SystemFunctions.Invalid)
                {
                    result.Errors.Add(new Exception(string.Format(CMResources.Warning_ClassificationNoFunction, sheet.Name)));
                    continue;
                }

                var title = _classificationSystemService.GetTitle(sheet);
                fullSystems.Add(sheet, new ClassificationSystem {
                    Title = title,
                    Function = function
                });
            }
            ProgressChanged?.Invoke(15, CMResources.ProgressSteps_Populating);
            var currentProgress = 15d;
            // The remaining 85 percent is split evenly across systems. With 5 systems each step is
            // 17, so per-system progress reads 15, 32, 49, 66 and 83 before the final 100.
            var progStep = (100-15) / (double)fullSystems.Count;
            var allSystems = fullSystems.Select(x => x.Value).ToList();
            var finalSystems = new List<ClassificationSystem>();
            foreach (var (sheet, system) in fullSystems)
            {
                ProgressChanged?.Invoke(currentProgress, CMResources.ProgressSteps_PopulatingSystem + system.Title);
                // Every load sees the complete list built in the first pass, not only the systems
                // populated so far. A system whose load reported errors is still kept.
                var systemResult = await _classificationSystemService.LoadFromSheet(sheet, system, allSystems).ConfigureAwait(false);
                if (systemResult.Errors.Any())
                {
                    result.Errors.AddRange(systemResult.Errors);
                }

                finalSystems.Add(systemResult.System);
                currentProgress += progStep;
            }

            
            // Systems are ordered by the numeric value of their function. OrderBy is stable, so
            // sheets with the same function keep their workbook order.
            result.Systems.AddRange(finalSystems.OrderBy(x => (int)x.Function));
            ProgressChanged?.Invoke(100, DALTATRO.Common.API.Localization.CommonResources.ProgressSteps_Complete);
            file.Close();
            return result;
        }
    }
}
