using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.Core.ViewModel;
using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure;

using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Configure
{
    /// <summary>
    /// Class Template Selector configure.
    /// </summary>
    public class ContentSelectorConfigure : DataTemplateSelector
    {
        /// <summary>
        /// Start template.
        /// </summary>
        public DataTemplate StartTemplate { get; set; }

        /// <summary>
        /// Shared parameters template.
        /// </summary>
        public DataTemplate SharedParametersTemplate { get; set; }

        /// <summary>
        /// Subcategory template.
        /// </summary>
        public DataTemplate SubcategoryTemplate { get; set; }

        /// <summary>
        /// Classification template.
        /// </summary>
        public DataTemplate ClassificationTemplate { get; set; }

        /// <summary>
        /// Worksheet template.
        /// </summary>
        public DataTemplate WorksheetTemplate { get; set; }

        /// <summary>
        /// Other parameters template.
        /// </summary>
        public DataTemplate OtherParametersTemplate { get; set; }

        /// <summary>
        /// Finish template.
        /// </summary>
        public DataTemplate FinishTemplate { get; set; }

        /// <summary>
        /// Error template.
        /// </summary>
        public DataTemplate ErrorTemplate { get; set; }

        /// <summary>
        /// Select template.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="container">Container.</param>
        /// <returns>Template.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Picks the wizard page template from the type of the current step view model.
            switch (item)
            {
                case StartVM:
                    return StartTemplate;
                case SelectSharedParameterFileVM:
                    return SharedParametersTemplate;
                case SubcategoryParameterSelectionVM:
                    return SubcategoryTemplate;
                case ClassificationDatabaseSelectionVM:
                    return ClassificationTemplate;
                case WorksheetSelectionVM:
                    return WorksheetTemplate;
                case OtherParametersVM:
                    return OtherParametersTemplate;
                case FinishVM:
                    return FinishTemplate;
                // No current step shows no content, while an unknown step type shows the error
                // template rather than nothing.
                case null:
                    // There is nothing
                    return null;
                // Any view model not matched above, including new step types, falls here until a
                // case is added.
                default:
                    return ErrorTemplate;
            }
        }
    }
}
