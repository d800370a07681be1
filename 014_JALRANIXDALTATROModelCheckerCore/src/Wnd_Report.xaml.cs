/*
 * Dialog window for a ReportRunVM. The view model's CloseDialog callback sets DialogResult when it
 * is given a non-null value, then closes the window.
 */
using System.Windows;

using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using JALRANIX.DALTATRO.ModelChecker.API;

namespace JALRANIX.DALTATRO.ModelChecker.Core;

/// <summary>
/// Interaction logic for Wnd_Report.xaml
/// </summary>
public partial class Wnd_Report
{
    public Wnd_Report(ReportRunVM result)
    {
        if (result == null)
            throw new ArgumentNullException(nameof(result));
    
        InitializeComponent();

        DataContext = result;
        
        result.CloseDialog += b =>
        {
            // A null value closes the window without setting DialogResult.
            if (b != null)
            {
                DialogResult = b;
            }
            Close();
        };
    }
}
