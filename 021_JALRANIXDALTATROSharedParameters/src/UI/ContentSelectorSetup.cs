/*
 * Chooses the page template for the setup flow from the type of the current view model, so the
 * start, shared parameter file selection, assignment and summary steps each get their own
 * template.
 */
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.Core.ViewModel;
using JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;

namespace JALRANIX.DALTATRO.SharedParameters.Core.UI;

public class ContentSelectorSetup : DataTemplateSelector
{
    public DataTemplate StartTemplate { get; set; }

    public DataTemplate SharedParametersTemplate { get; set; }

    public DataTemplate AssignTemplate { get; set; }

    public DataTemplate SummaryTemplate { get; set; }

    public DataTemplate ErrorTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        switch (item)
        {
            case StartVM:
                return StartTemplate;
            case SelectSharedParameterFileVM:
                return SharedParametersTemplate;
            case AssignVM:
                return AssignTemplate;
            case SummaryVM:
                return SummaryTemplate;
            // A null item gets no template, and any other view model type gets the error template.
            case null:
                return null;
            default:
                return ErrorTemplate;
        }
    }
}
