/*
 * Answers Revit's duplicate-type-name prompt during element copying by keeping the destination
 * document's existing types.
 */
using Autodesk.Revit.DB;
namespace JALRANIX.DALTATRO.COBie.Revit.API
{
    public class CopyOptions : IDuplicateTypeNamesHandler
    {
        public DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args)
        {
            // Copied elements reuse the same-named types already in the target document.
            return DuplicateTypeAction.UseDestinationTypes;
        }
    }
}
