/*
 * The out modifier lets an entry typed with a derived type be read through the base type.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model.Usage
{
    public interface IJobDataEntry<out TJobRunDataEntry> where TJobRunDataEntry : JobRunDataEntry
    {
        TJobRunDataEntry JobRunDataEntry { get; }
    }
}
