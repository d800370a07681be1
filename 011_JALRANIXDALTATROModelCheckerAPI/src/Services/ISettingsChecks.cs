/*
 * Declares eight checks on project settings, covering information, options, styles, areas, browser
 * organization and coordinates, each taking a Check and returning nothing.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface ISettingsChecks
    {
        void ProjectInformation(Check ck);
        void DesignOptions(Check ck);
        void ObjectStyles(Check ck);
        void LineStyles(Check ck);
        void AreaComputation(Check ck);
        void AreaSchemes(Check ck);
        void BrowserOrganization(Check ck);
        void ProjectCoordinates(Check ck);
    }
}
