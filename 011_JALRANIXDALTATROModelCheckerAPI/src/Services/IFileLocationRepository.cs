/*
 * Declares reading and saving one current file location path.
 */
namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IFileLocationRepository
    {
        string GetCurrentFileLocation();

        void SaveFileLocation(string path);
    }
}
