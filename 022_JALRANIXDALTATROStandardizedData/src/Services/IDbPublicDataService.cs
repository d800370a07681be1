namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    /// <summary>
    /// Source of the published classification databases (software code "CM").
    /// </summary>
    public interface IDbPublicDataService
    {
    }
}
