/*
 * Default is 0, so an unset value means Default sorting.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage
{
    public enum UsageSortType
    {
        Default, Date
    }
}
