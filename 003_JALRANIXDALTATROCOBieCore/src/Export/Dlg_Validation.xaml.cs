using JALRANIX.DALTATRO.COBie.API.DataModel;
using System;
using System.Collections.Generic;
using System.Windows;

namespace JALRANIX.DALTATRO.COBie.Core.Export
{
  /// <summary>
  /// Lists the validation results of an export; Show hands the chosen result to the host.
  /// </summary>
  public partial class Dlg_Validation : Window
  {
    public event Action<ValidationResult> ShowElements;

    public Dlg_Validation(List<ValidationResult> results, string filePath)
    {
      InitializeComponent();
      TbFile.Text = filePath;
      LvResults.ItemsSource = results;
    }

    private void BtnShow_Click(object sender, RoutedEventArgs e)
    {
      if (LvResults.SelectedItem is ValidationResult result) ShowElements?.Invoke(result);
    }

    private void BtnClose_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }
  }
}
