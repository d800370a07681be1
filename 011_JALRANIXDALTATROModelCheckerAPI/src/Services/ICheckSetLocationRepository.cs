/*
 * Contract for reading and saving the current check set location path.
 */
namespace JALRANIX.DALTATRO.ModelChecker.API.Services;

public interface ICheckSetLocationRepository
{
    string GetCurrentCheckSetLocation();
    void SaveCheckSetLocation(string path);
}
