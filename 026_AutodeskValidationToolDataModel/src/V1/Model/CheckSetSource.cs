namespace Autodesk.ValidationTool.DataModel.V1.Model
{
    /// <summary>
    /// Where a check set comes from: kept by the service, or read from an external URL.
    /// </summary>
    public enum CheckSetSource
    {
        Local,
        External,
    }
}
