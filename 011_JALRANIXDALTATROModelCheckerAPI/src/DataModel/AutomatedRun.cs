/*
 * Describes one automated run: a required file path, a cleanup option and the models to check,
 * each with its own check sets, which callers add after construction.
 */
using System;
using System.Collections.Generic;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    public class AutomatedRun
    {
        public string FilePath { get; }
        public AutomatedRunCleanupOptions CleanupOption { get; }
        public List<AutomatedRunModel> Models { get; }

        public AutomatedRun(string filePath, AutomatedRunCleanupOptions cleanupOption)
        {
            FilePath = filePath ?? throw new ArgumentNullException(nameof(filePath));
            CleanupOption = cleanupOption;

            Models = new List<AutomatedRunModel>();
        }
    }
}
