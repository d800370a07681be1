/*
 * Holds a link to the next page, typed as object.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Forge
{
    public class Links
    {
        public object next { get; set; }
    }
}
