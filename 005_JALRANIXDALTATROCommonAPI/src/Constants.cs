using System.Collections.Generic;

namespace JALRANIX.DALTATRO.Common.API
{
    /// <summary>
    /// Lower-case texts read as true or false in settings and parameter values.
    /// </summary>
    public static class Constants
    {
        public static readonly HashSet<string> TrueOptions = new HashSet<string> { "1", "true", "yes", "y", "on" };
        public static readonly HashSet<string> FalseOptions = new HashSet<string> { "0", "false", "no", "n", "off" };
    }
}
