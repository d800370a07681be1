/*
 * Declares a sink that accepts single lines of log text, marked as not for localization.
 */
using System.ComponentModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IAutomatedRunLogger
    {
        void LogLine([Localizable(false)] string line);
    }
}
