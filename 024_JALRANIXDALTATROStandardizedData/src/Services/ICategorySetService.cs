using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services
{
    /// <summary>
    /// This service relates to a Revit CategorySet.
    /// </summary>
    public interface ICategorySetService
    {
        /// <summary>
        /// Categories to which parameters can be bound to.
        /// </summary>
        CategorySet BindingCategories { get; }
    }
}
