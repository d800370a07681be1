using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.Core.ViewModel;
using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Execute;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Execute;

/// <summary>
/// Class for selecting appropriate template to use on the datatemplate converter.
/// </summary>
public class ContentSelectorExecute : DataTemplateSelector
{
    /// <summary>
    /// Template for when to display start page.
    /// </summary>
    public DataTemplate StartTemplate { get; set; }

    /// <summary>
    /// Template for when to display families page.
    /// </summary>
    public DataTemplate FamiliesTemplate { get; set; }

    /// <summary>
    /// Template for when to display family value page.
    /// </summary>
    public DataTemplate ValueTemplate { get; set; }

    /// <summary>
    /// Template for when to display other parameters page.
    /// </summary>
    public DataTemplate OtherParametersTemplate { get; set; }

    /// <summary>
    /// Template for when to display error page.
    /// </summary>
    public DataTemplate ErrorTemplate { get; set; }

    /// <summary>
    /// Function for selecting template to use with give item.
    /// </summary>
    /// <param name="item">Item to select DataTemplate for.</param>
    /// <param name="container">UI container for the item.</param>
    /// <returns>DataTemplate to use for the item.</returns>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        // Order matters only if one view model derives from another, since the first matching type
        // wins. A null item gets no template, while any unknown type falls back to the error page.
        return item switch
        {
            StartVM _ => StartTemplate,
            FamilySelectVM _ => FamiliesTemplate,
            ValueSelectVM _ => ValueTemplate,
            OtherParameterSetupVM _ => OtherParametersTemplate,
            null => null,
            _ => ErrorTemplate
        };
    }
}
