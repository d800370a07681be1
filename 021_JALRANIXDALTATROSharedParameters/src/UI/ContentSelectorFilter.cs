/*
 * Picks a template by where the content is rendered: content hosted inside a combo box item gets
 * the dropdown template, and anything else, such as the closed selection box, gets the main one.
 */
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.Core.Extensions;

namespace JALRANIX.DALTATRO.SharedParameters.Core.UI;

public class ContentSelectorFilter : DataTemplateSelector
{
    public DataTemplate MainTemplate { get; set; }

    public DataTemplate DropdownTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (container.GetVisualParent<ComboBoxItem>() != null)
            return DropdownTemplate;

        return MainTemplate;
    }
}
