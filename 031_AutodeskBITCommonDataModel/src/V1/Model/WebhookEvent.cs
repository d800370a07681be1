/*
 * Lists webhook events, each tagged with a [Category] string that matches one of the WebhookSystem
 * constants, so an event's system can be read from its member's attribute. Values are implicit
 * from 0 in declaration order, so inserting a member shifts every number after it.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    using System.ComponentModel;

    public enum WebhookEvent
    {
        [Category("dm")] VersionAdded,
        [Category("dm")] VersionModified,
        [Category("dm")] VersionDeleted,
        [Category("dm")] VersionMoved,
        [Category("dm")] VersionCopied,
        [Category("dm")] FolderAdded,
        [Category("dm")] FolderModified,
        [Category("dm")] FolderDeleted,
        [Category("dm")] FolderMoved,
        [Category("dm")] FolderCopied,
        [Category("dm")] OperationStarted,
        [Category("dm")] OperationCompleted,

        [Category("derivative")] ExtractionFinished,
        [Category("derivative")] ExtractionUpdated,

        [Category("jalranix.c4r")] ModelSync,
        [Category("jalranix.c4r")] ModelPublish,

        [Category("jalranix.dev.portal")] AppDeletion,

        [Category("gdpr")] GdprLock,
        [Category("gdpr")] GdprUnlock,
        [Category("gdpr")] GdprDelete,
    }
}
