/*
 * Supplies the manager view model and chooses its selected main tab, optionally favoring pick
 * lists or built-in databases.
 */
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

namespace JALRANIX.DALTATRO.StandardizedData.Core.Services
{
    public interface IManagerService
    {
        ManagerVM GetManager();

        void UpdateTabSelection(ManagerVM mgr, bool? isPickList = null);
    }
}
