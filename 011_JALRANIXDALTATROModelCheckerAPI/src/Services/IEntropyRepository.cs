/*
 * Declares an internal source that returns entropy as a byte array.
 */
namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    internal interface IEntropyRepository
    {
        byte[] GetEntropy();
    }
}
