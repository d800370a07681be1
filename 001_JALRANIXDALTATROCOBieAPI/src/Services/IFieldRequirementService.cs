/*
 * ContactValidator asks this whether an empty contact field is invalid.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.API.Services
{
    public interface IFieldRequirementService
    {
        bool IsFieldRequired(ContactField field);
    }
}
