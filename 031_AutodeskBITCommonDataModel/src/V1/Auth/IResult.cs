namespace Autodesk.BIT.Common.DataModel.V1.Auth
{
    /// <summary>
    /// Standard response from a BIT operation
    /// </summary>
    /// <typeparam name="TResponse"></typeparam>
    public interface IResult<out TResponse>
    {
        /// <summary>
        /// The response
        /// </summary>
        TResponse Response { get; }

        /// <summary>
        /// The error message from the operation.
        /// </summary>
        string ErrorMessage { get; }
    }
}
