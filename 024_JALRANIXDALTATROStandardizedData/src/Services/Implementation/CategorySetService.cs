using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services.Implementation
{
    /// <summary>
    /// Gathers the categories that parameters can be bound to, limited to the configured built-in
    /// categories.
    /// </summary>
    public class CategorySetService : ICategorySetService
    {
        private readonly BuiltInCategory[] _bicTypeBinding;

        public CategorySet BindingCategories { get; }

        public CategorySetService(Document doc, BuiltInCategory[] bicTypeBinding)
        {
            _bicTypeBinding = bicTypeBinding ?? throw new ArgumentNullException(nameof(bicTypeBinding));
            BindingCategories = new CategorySet();
            foreach (Category c in doc.Settings.Categories)
                AnalyzeCategory(c);
        }

        /// <summary>
        ///     Analyze a given category and add it to the BindingCategories, if it is bindable.
        /// </summary>
        /// <param name="c">The category.</param>
        private void AnalyzeCategory(Category c)
        {
            // Categories that cannot carry bound parameters are skipped before the built-in check.
            if (c == null) throw new ArgumentNullException(nameof(c));

            //Check character of category for binding
            if (!c.AllowsBoundParameters)
                return;

            //Check if category is bindable
            if (c.Id.GetIdNumericValue().IsBuiltInCategoryDefined() && _bicTypeBinding.Contains(c.Id.GetIdNumericValue().GetBuiltInCategoryObject()))
                BindingCategories.Insert(c);
        }
    }
}
