using Autodesk.BIT.Common.DataModel.V1.Model.Files;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    /// <summary>
    /// When we build a JobRun, we need to map ProjectId to a human friendly name.
    /// This interface defines how we can set those fields.
    /// </summary>
    public interface IJobFileOrDirectory : IFileOrDirectory360
    {
        /// <summary>
        /// Adds hub and project context; the base interface gives only IDs, and these names are for
        /// display.
        /// </summary>
        string HubId { get; }

        string HubName { get; }

        string Region { get; }

        HubType HubType { get; }

        string ProjectName { get; }

        ProjectType ProjectType { get; }

        string ParentName { get; }
    }
}
