/*
 * Chooses the template for a checkset structure item by its runtime type: heading, section or
 * check.
 */
using System.Windows;
using System.Windows.Controls;

using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
  class ContentSelectorStructureItem : DataTemplateSelector
  {
    public DataTemplate HeadingTemplate { get; set; }
    public DataTemplate SectionTemplate { get; set; }
    public DataTemplate CheckTemplate { get; set; }
    public DataTemplate DefaultTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      // The first matching type pattern wins, and null or any other type gets DefaultTemplate.
      return item switch
      {
        Heading => HeadingTemplate,
        Section => SectionTemplate,
        Check => CheckTemplate,
        _ => DefaultTemplate,
      };
    }    
  }
}
