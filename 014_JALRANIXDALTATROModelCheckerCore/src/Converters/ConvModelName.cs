/*
 * Produces a model-name label for a report summary in a WPF binding: the single model's name, a
 * localized no-models text, or a localized multiple text followed by an ellipsis.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Core.Converters;

public class ConvModelName : System.Windows.Data.IValueConverter
{
    public object Convert(object value, System.Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
        if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
        {
            return "Sample Model.rvt";
        }

        if (value is not Autodesk.ValidationTool.DataModel.V1.Dto.Reports.AvtV1ReportSummaryDto dto)
        {
            throw new System.InvalidOperationException("Object was not of type ReportSummaryDto");
        }

        // Only the model count picks the text, so with two or more models no names are shown; for
        // example, three models give the Multiple label plus "...".
        return dto.Models.Count switch
        {
            0 => Common.API.Localization.CommonResources.Label_NoModelsFound,
            1 => dto.Models.First().Name,
            _ => $"{Common.API.Localization.CommonResources.Label_Multiple}...",
        };
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new System.NotImplementedException();
    }
}
