using System;

namespace JALRANIX.DALTATRO.COBie.API.Exceptions
{
    /// <summary>
    /// Thrown when the export target file cannot be written.
    /// </summary>
    public class OverwriteFailedException : Exception
    {
        public OverwriteFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
