/*
 * An empty class with no members, so instances carry no data.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Dto
{
    public class ArgumentDto
    {
       
    }
}
