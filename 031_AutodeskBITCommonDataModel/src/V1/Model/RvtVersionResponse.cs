/*
 * Carries a Revit version string and a derivatives id, and two factories name the found and
 * not-found cases.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    public class RvtVersionResponse
    {
        public RvtVersionResponse(string revitVersion, string derivativesId)
        {
            RevitVersion = revitVersion;
            DerivativesId = derivativesId;
        }

        public string RevitVersion { get; }

        public string DerivativesId { get; }

        public static RvtVersionResponse NoVersion(string derivativesId)
        {
            // A null RevitVersion marks that no version was found.
            return new RvtVersionResponse(null, derivativesId);
        }

        public static RvtVersionResponse Version(string revitVersion, string derivativesId)
        {
            return new RvtVersionResponse(revitVersion, derivativesId);
        }
    }
}
