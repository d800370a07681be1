using System;

namespace JALRANIX.DALTATRO.Common.API.Exceptions
{
    /// <summary>
    /// Thrown when a Revit transaction does not commit.
    /// </summary>
    public class TransactionFailureException : Exception
    {
        public TransactionFailureException(string message) : base(message) { }
        public TransactionFailureException(string message, Exception innerException) : base(message, innerException) { }
    }
}
