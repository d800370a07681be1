/*
 * Code-behind for the summary view; it only loads its markup.
 */
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.SharedParameters.Core.UI;

public partial class UC_Summary : UserControl
{
    public UC_Summary()
    {
        InitializeComponent();
    }
}
