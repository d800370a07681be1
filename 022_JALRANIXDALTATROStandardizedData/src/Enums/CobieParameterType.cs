/*
 * Four named values, numbered 0 to 3 in declaration order.
 */
namespace JALRANIX.DALTATRO.StandardizedData.API.Enums
{
    public enum CobieParameterType
    {
        CobieType,
        CobieTypeType,
        CobieProject,
        CobieSpaces
    }
}
