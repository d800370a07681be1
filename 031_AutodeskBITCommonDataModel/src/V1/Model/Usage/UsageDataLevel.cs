/*
 * Implicit values run from All = 0 to Job = 3; All is the default.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage
{
    public enum UsageDataLevel
    {
        All, Customer, User, Job
    }
}
