/*
 * Code-behind for a user control that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
  public partial class UC_Type : UserControl
  {
    public UC_Type()
    {
      InitializeComponent();
    }
  }
}
