/*
 * Pairs a CheckSet with a settable flag for cancelling a window close.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.Core
{
    public class SaveCheckSetArguments
    {
        public bool CancelWindowClose { get; set; }

        public CheckSet CheckSet { get; set; }
    }
}
