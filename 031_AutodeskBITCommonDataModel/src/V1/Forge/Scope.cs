/*
 * Holds the folder that a hook's scope covers.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Forge
{
    public class Scope
    {
        public string folder { get; set; }
    }
}
