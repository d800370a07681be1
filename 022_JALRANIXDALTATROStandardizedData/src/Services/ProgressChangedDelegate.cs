namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    /// <summary>
    /// Reports progress in percent (0-100) with a description of the current step.
    /// </summary>
    public delegate void ProgressChangedDelegate(double percent, string description);
}
