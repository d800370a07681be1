/*
 * Numbered from 1, so default(HttpVerb), which is 0, matches no member.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto
{
    public enum HttpVerb
    {
        Get = 1,
        Head = 2,
        Put = 3,
        Post = 4,
        Patch = 5,
        Read = 6,
        Delete = 7,
    }
}
