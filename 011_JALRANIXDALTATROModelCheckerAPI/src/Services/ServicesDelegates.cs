/*
 * Defines the callback type for the runners' ProgressChanged events, which passes a ProgressData.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public delegate void ProgressChangedDelegate(ProgressData progress);
}
