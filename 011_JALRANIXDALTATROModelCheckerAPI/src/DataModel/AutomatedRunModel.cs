/*
 * Pairs a required model path with the check sets to run on it, kept in a list that starts empty
 * and is filled by callers.
 */
using System;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    public class AutomatedRunModel
    {
        public string ModelPath { get; }
        public List<AutomatedRunCheckSet> CheckSets { get; }

        public AutomatedRunModel(string modelPath)
        {
            ModelPath = modelPath ?? throw new ArgumentNullException(nameof(modelPath));
            CheckSets = new List<AutomatedRunCheckSet>();
        }
    }
}
