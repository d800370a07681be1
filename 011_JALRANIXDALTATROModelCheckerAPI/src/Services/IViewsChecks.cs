/*
 * Declares three checks on views and legends, each taking a Check and returning nothing.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IViewsChecks
    {
        void ViewsNotOnSheets(Check ck);
        void ViewsHiddenElements(Check ck);
        void Legends(Check ck);
    }
}
