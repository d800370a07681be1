/*
 * Code-behind for a family-update panel. Three buttons set Blank, All or None on every enabled
 * field of a FieldsVM. A browse button writes a chosen folder into the FamilyPath of a
 * FamilyProcessVM. Each handler finds its view model through the data context when it is clicked,
 * and does nothing if that context is not of the expected type.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Localization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WinForms = System.Windows.Forms;

namespace JALRANIX.DALTATRO.COBie.Core.FamilyProcessing
{
  public partial class UC_FamilyUpdate : UserControl
  {
    public UC_FamilyUpdate()
    {
      InitializeComponent();
    }

    private void btn_Blank_Click(object sender, RoutedEventArgs e)
    {
      // The FieldsVM comes from the clicked button's data context, which may differ from the
      // control's own DataContext that BtnBrowse_Click reads.
      if(sender is FrameworkElement fe && fe.DataContext is FieldsVM vm)
      {
        // Disabled fields are skipped, so their current choice is kept.
        foreach (var item in vm.AllFields.Where(x => x.IsEnabled))
          item.SetBlank = true;
      }      
    }

    private void btn_All_Click(object sender, RoutedEventArgs e)
    {
      if (sender is FrameworkElement fe && fe.DataContext is FieldsVM vm)
      {
        foreach (var item in vm.AllFields.Where(x => x.IsEnabled))
          item.SetAll = true;
      }
    }

    private void btn_None_Click(object sender, RoutedEventArgs e)
    {
      if (sender is FrameworkElement fe && fe.DataContext is FieldsVM vm)
      {
        foreach (var item in vm.AllFields.Where(x => x.IsEnabled))
          item.SetNone = true;
      }
    }

    private void BtnBrowse_Click(object sender, RoutedEventArgs e)
    {
      if (this.DataContext is not FamilyProcessVM vm) return;
      var dlg = new WinForms.FolderBrowserDialog
      {
        Description = CobieResources.Label_FamilyFolderBrowseTitle,
        ShowNewFolderButton = true
      };
      var result = dlg.ShowDialog();
      // Cancelling the dialog leaves FamilyPath unchanged.
      if (result != WinForms.DialogResult.OK) return;
      vm.FamilyPath = dlg.SelectedPath;
    }
  }
}
