/*
 * Modal window that shows one string, bound as its data context, and closes with a true result.
 */
using System.Windows;

namespace JALRANIX.DALTATRO.COBie.Core.QC
{
  public partial class Dlg_Feedback : Window
  {
    public Dlg_Feedback(string display)
    {      
      InitializeComponent();
      DataContext = display;
    }
    private void btn_Close_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
    }
  }
}
