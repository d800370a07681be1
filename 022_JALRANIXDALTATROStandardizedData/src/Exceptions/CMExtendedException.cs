using System;

namespace JALRANIX.DALTATRO.StandardizedData.API.Exceptions
{
    /// <summary>
    /// An exception with a main text and a detail text for the user.
    /// </summary>
    public class CMExtendedException : Exception
    {
        public string Detail { get; }

        public CMExtendedException(string mainText, string detail) : base(mainText)
        {
            Detail = detail;
        }
    }
}
