namespace JALRANIX.DALTATRO.ModelChecker.API
{
    /// <summary>
    /// Lower-case texts read as true or false in run files and filter values.
    /// </summary>
    public static class Constants
    {
        public static readonly string[] TrueValues = { "true", "yes", "1", "y" };
        public static readonly string[] FalseValues = { "false", "no", "0", "n" };
    }
}
