using JALRANIX.DALTATRO.ModelChecker.API.Services;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    /// <summary>
    /// id service based on revit document guid
    /// </summary>
    public class ModelIdService : IModelIdService
    {
        private readonly Document _doc;

        public ModelIdService(Document doc)
        {
            // The document is required up front so that GetCurrentModelId never has to handle a
            // missing document.
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
        }

        /// <summary>
        /// Returns the current Cloud Model URN for the Revit document.
        /// </summary>
        /// <returns>
        /// The Cloud Model URN as a string.
        /// </returns>
        public string GetCurrentModelId()
        {
            // The identifier comes from the Revit cloud model API, so the value depends on the
            // document being a cloud model.
            return _doc.GetCloudModelUrn();
        }
    }
}
