/*
 * Modal dialog for choosing types grouped under the categories of an IdentifyVM. Buttons tick or
 * clear every type, and menu items expand or collapse all categories or a single branch. Apply
 * closes with a true result and Cancel with false. The ticks are stored on the view model itself,
 * so the caller reads them from there after the dialog closes.
 */
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Localization;
using static JALRANIX.DALTATRO.Common.Core.AutodeskMessagebox;
using System.Linq;
using System.Windows;

namespace JALRANIX.DALTATRO.COBie.Core.Modify
{
  public partial class Dlg_Select : Window
  {
    /// <summary>
    /// This is the same instance as DataContext: the select buttons use this field, while the menu
    /// handlers read DataContext again.
    /// </summary>
    private readonly IdentifyVM _myContext;
    public Dlg_Select(IdentifyVM vm)
    {
      InitializeComponent();
      _myContext = vm;
      DataContext = _myContext;
    }

    private void BtnApply_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
      Close();
    }

    private void BtnCancel_Click(object sender,RoutedEventArgs e)
    {
      DialogResult = false;
      Close();
    }
    private void BtnSelectAll_Click(object sender, RoutedEventArgs e)
    {
      // Every category is visited, including ones without types, for which the inner loop does
      // nothing.
      foreach(var cat in _myContext.Categories)
      {
        foreach (var typ in cat.Types) typ.IsChecked = true;
      }
    }

    private void BtnSelectNone_Click(object sender, RoutedEventArgs e) 
    {
      foreach (var cat in _myContext.Categories)
      {
        foreach (var typ in cat.Types) typ.IsChecked = false;
      }
    }

    private void MiExpandAll_Click(object sender, RoutedEventArgs e)
    {
      if(DataContext is not IdentifyVM vm) return;
      // Acknowledge performance warning
      var choice = AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short,
        CobieResources.Warning_ExpandAllSpeed,
        null,
        AutodeskMessageboxImages.Warning,
        [ AutodeskMessageboxResults.OK, AutodeskMessageboxResults.Cancel], defaultButton: AutodeskMessageboxResults.None, cancelButton: AutodeskMessageboxResults.None);
      // If cancelled then return
      if (choice == AutodeskMessageboxResults.Cancel) return;
      // Any answer other than Cancel goes ahead. Only categories with types are expanded, since
      // the others have no branch to open.
      foreach (var cat in vm.Categories.Where(x => x.HasTypes)) cat.SetBranchExpansion(true);
    }

    private void MiCollapseAll_Click(object sender, RoutedEventArgs e)
    {
      if(DataContext is not IdentifyVM vm) return;
      foreach(var cat in vm.Categories.Where(x => x.HasTypes)) cat.SetBranchExpansion(false);
    }

    private void MiExpandBranch_Click(object sender, RoutedEventArgs e)
    {
      // The category comes from the menu item's own data context, so the item must be bound to a
      // CategoryDataModify or the click does nothing.
      if (sender is not System.Windows.Controls.MenuItem mi || mi.DataContext is not CategoryDataModify vm) return;
      vm.SetBranchExpansion(true);
    }

    private void MiCollapseBranch_Click(object sender, RoutedEventArgs e)
    {
      if(sender is not  System.Windows.Controls.MenuItem mi || mi.DataContext is not CategoryDataModify vm) return;
      vm.SetBranchExpansion(false);
    }
  }
}
