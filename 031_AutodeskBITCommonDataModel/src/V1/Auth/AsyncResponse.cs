/*
 * Carries a single integer status code as a settable property and nothing else.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Auth;

public class AsyncResponse
{
    public int StatusCode { get; set; }
}
