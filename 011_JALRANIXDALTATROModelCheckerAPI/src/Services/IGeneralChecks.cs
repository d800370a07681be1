/*
 * Declares nine general model checks, each taking a Check and returning nothing, covering file,
 * family, phase, purge, version and warning concerns.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IGeneralChecks
    {
        void FileName(Check ck);
        void FileSize(Check ck);
        void Keynotes(Check ck);
        void PhaseElements(Check ck);
        void Purge(Check ck);
        void RevitVersion(Check ck);
        void SharedParametersFile(Check ck);
        void TenLargestFamilies(Check ck);
        void Warnings(Check ck);
    }
}
