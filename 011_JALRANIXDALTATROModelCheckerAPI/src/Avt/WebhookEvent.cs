namespace JALRANIX.DALTATRO.ModelChecker.API.Avt
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum WebhookEvent
    {

        [System.Runtime.Serialization.EnumMember(Value = "VersionAdded")]
        VersionAdded = 0,

        [System.Runtime.Serialization.EnumMember(Value = "VersionModified")]
        VersionModified = 1,

        [System.Runtime.Serialization.EnumMember(Value = "VersionDeleted")]
        VersionDeleted = 2,

        [System.Runtime.Serialization.EnumMember(Value = "VersionMoved")]
        VersionMoved = 3,

        [System.Runtime.Serialization.EnumMember(Value = "VersionCopied")]
        VersionCopied = 4,

        [System.Runtime.Serialization.EnumMember(Value = "FolderAdded")]
        FolderAdded = 5,

        [System.Runtime.Serialization.EnumMember(Value = "FolderModified")]
        FolderModified = 6,

        [System.Runtime.Serialization.EnumMember(Value = "FolderDeleted")]
        FolderDeleted = 7,

        [System.Runtime.Serialization.EnumMember(Value = "FolderMoved")]
        FolderMoved = 8,

        [System.Runtime.Serialization.EnumMember(Value = "FolderCopied")]
        FolderCopied = 9,

        [System.Runtime.Serialization.EnumMember(Value = "OperationStarted")]
        OperationStarted = 10,

        [System.Runtime.Serialization.EnumMember(Value = "OperationCompleted")]
        OperationCompleted = 11,
    }
}
