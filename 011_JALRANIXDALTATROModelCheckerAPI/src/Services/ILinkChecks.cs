/*
 * Declares five checks on links, images and imported content, each taking a Check and returning
 * nothing.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface ILinkChecks
    {
        void RasterImages(Check ck);
        void LinkedCad(Check ck);
        void PinnedLinks(Check ck);
        void LinkMethod(Check ck);
        void ImportedSkp(Check ck);
    }
}
