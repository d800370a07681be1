/*
 * Shows a FamilyProcessVM as the window's data context and closes with a true dialog result when
 * Run is clicked.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using System.Windows;

namespace JALRANIX.DALTATRO.COBie.Core.FamilyProcessing
{
  /// <summary>
  /// Hosts UC_FamilyUpdate and UC_FamilySettings over one FamilyProcessVM.
  /// </summary>
  public partial class Wnd_FamilyProcessing : Window
  {
    public Wnd_FamilyProcessing(FamilyProcessVM vm)
    {
      InitializeComponent();
      DataContext = vm;
    }

    private void BtnRun_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
    }
  }
}
