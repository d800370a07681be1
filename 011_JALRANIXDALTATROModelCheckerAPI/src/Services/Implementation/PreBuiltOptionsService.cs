using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation
{
    /// <summary>
    /// Gives a new options object for the prebuilt checks that have options, and null for the
    /// others.
    /// </summary>
    public class PreBuiltOptionsService : IPreBuiltOptionsService
    {
        public IPrebuiltOptions GetPrebuiltOptions(Enums.CheckTypes checkType)
        {
            switch (checkType)
            {
                case Enums.CheckTypes.WarningCount: return new OptionsWarnings();
                case Enums.CheckTypes.DesignOptions: return new OptionsDesignOptions();
                case Enums.CheckTypes.Worksets: return new OptionsWorksets();
                case Enums.CheckTypes.FileName: return new OptionsFileName();
                default: return null;
            }
        }
    }
}
