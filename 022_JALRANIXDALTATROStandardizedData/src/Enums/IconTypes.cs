/*
 * Three named values, numbered 0 to 2 in declaration order.
 */
namespace JALRANIX.DALTATRO.StandardizedData.API.Enums
{
    public enum IconTypes
    {
        Active,
        Inactive,
        Disabled
    }
}
