namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    /// <summary>
    /// Gives the id of the model currently being checked.
    /// </summary>
    internal interface IModelIdService
    {
        string GetCurrentModelId();
    }
}
