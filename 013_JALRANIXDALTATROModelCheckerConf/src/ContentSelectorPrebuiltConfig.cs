/*
 * Chooses the template that edits a check's prebuilt options, picked by the runtime type of its
 * PrebuiltOptions value.
 */
using System.Windows;
using System.Windows.Controls;

using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
  class ContentSelectorPrebuiltConfig : DataTemplateSelector
  {
    public DataTemplate FileNameTemplate { get; set; }
    public DataTemplate WorksetTemplate { get; set; }
    public DataTemplate DesignOptionTemplate { get; set; }
    public DataTemplate WarningTemplate { get; set; }
    public DataTemplate ErrorTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      // Anything that is not a Check, null included, gets ErrorTemplate.
      if (item is not Check c)
        return ErrorTemplate;

      // An options type that matches none of the four cases falls to a new empty DataTemplate
      // rather than ErrorTemplate, and so does a null PrebuiltOptions.
      return c.PrebuiltOptions switch
      {
        OptionsFileName => FileNameTemplate,
        OptionsWorksets => WorksetTemplate,
        OptionsDesignOptions => DesignOptionTemplate,
        OptionsWarnings => WarningTemplate,
        _ => new DataTemplate()
      };
    }    
  }
}
