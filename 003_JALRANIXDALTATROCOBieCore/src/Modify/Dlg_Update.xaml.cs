/*
 * Modal dialog over a FieldsVM. It sets Blank, All or None on every enabled field and can open the
 * contacts. It closes with false on Cancel, or with true on Finish once the view model validates.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using System.Linq;
using System.Windows;

namespace JALRANIX.DALTATRO.COBie.Core.Modify
{
  public partial class Dlg_Update : Window
  {
    /// <summary>
    /// Unlike the family-update panel, these handlers use this view model passed to the constructor
    /// rather than reading it from the clicked button.
    /// </summary>
    readonly FieldsVM _vm;
    public Dlg_Update(FieldsVM vm)
    {
      InitializeComponent();
      _vm = vm;
      DataContext = _vm;
    }

    private void btn_Blank_Click(object sender, RoutedEventArgs e)
    {      
      foreach (var item in _vm.AllFields.Where(x => x.IsEnabled))
        item.SetBlank = true;
    }

    private void btn_All_Click(object sender, RoutedEventArgs e)
    {
      foreach (var item in _vm.AllFields.Where(x => x.IsEnabled))
        item.SetAll = true;
    }

    private void btn_None_Click(object sender, RoutedEventArgs e)
    {
      foreach (var item in _vm.AllFields.Where(x => x.IsEnabled))
        item.SetNone = true;
    }
    private void btn_Contacts_Click(object sender, RoutedEventArgs e)
    {
      _vm.ShowContacts();
    }
    private void btn_Cancel_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
      Close();
    }

    private void btn_Finish_Click(object sender, RoutedEventArgs e)
    {
      // If validation fails, the dialog stays open and no result is set.
      if (!_vm.ValidateClose()) return;
      DialogResult = true;
      Close();
    }


  }
}
