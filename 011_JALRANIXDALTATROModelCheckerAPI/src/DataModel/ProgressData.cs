/*
 * Stores an immutable progress snapshot at two levels, a step and a file, each with a percentage
 * and a description.
 */
using System;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    public class ProgressData
    {
        public double StepPercent { get; }

        public string StepDescription { get; }

        public double FilePercent { get; }
        public string FileDescription { get;}

        public ProgressData(double stepPercent, string stepDescription, double filePercent, string fileDescription)
        {
            StepPercent = stepPercent;
            // Null descriptions throw, but neither percentage is range-checked.
            StepDescription = stepDescription ?? throw new ArgumentNullException(nameof(stepDescription));
            FilePercent = filePercent;
            FileDescription = fileDescription ?? throw new ArgumentNullException(nameof(fileDescription));
        }
    }
}
