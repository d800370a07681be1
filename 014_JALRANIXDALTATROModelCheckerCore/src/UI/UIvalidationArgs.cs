/*
 * Holds one flag that tells whether any UI field is invalid.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
    internal class UIValidationArgs
    {
        public bool HasInvalidFields { get; set; }
    }
}
