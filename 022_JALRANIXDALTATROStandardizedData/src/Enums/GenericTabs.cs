/*
 * A single named value, Options, whose underlying number is 0.
 */
namespace JALRANIX.DALTATRO.StandardizedData.API.Enums
{
    public enum GenericTabs
    {
        Options
    }
}
