/*
 * Code-behind for a user control that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.COBie.Core.FamilyProcessing
{
  public partial class UC_FamilySettings : UserControl
  {
    public UC_FamilySettings()
    {
      InitializeComponent();
    }
  }
}
