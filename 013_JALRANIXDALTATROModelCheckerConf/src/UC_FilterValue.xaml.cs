/*
 * Keeps a numeric validator on the value combo box in step with the unit class of the Filter this
 * control shows. The validator joins the Text binding's rules once, at construction. Each time the
 * DataContext becomes a Filter, the control subscribes to that filter's changes and copies its
 * UnitClass.
 */
using System.Windows;
using System.Windows.Controls;

using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.Core;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
  /// <summary>
  /// Interaction logic for UC_FilterValue.xaml.
  /// </summary>
  public partial class UC_FilterValue : UserControl
  {
    readonly ValidatorNumeric _validator = new();

    public UC_FilterValue()
    {
      InitializeComponent();

      // Add validation rule to Value combobox,
      CmbValue.GetBindingExpression(ComboBox.TextProperty)?.ParentBinding.ValidationRules.Add(_validator);
      DataContextChanged += UC_FilterValue_DataContextChanged;
    }

    private void UC_FilterValue_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (DataContext is not Filter filterVM)
        return;

      // The handler is attached each time the DataContext becomes a Filter.
      filterVM.PropertyChanged += filterVM_PropertyChanged;
      _validator.UnitClass = filterVM.UnitClass!;
    }

    private void filterVM_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (sender is not Filter filterVM ||
          e.PropertyName != nameof(filterVM.UnitClass))
        return;

      _validator.UnitClass = filterVM.UnitClass!;
      // Pushes the current text to the source again, so it is checked against the new unit class
      // without the user editing it.
      CmbValue.GetBindingExpression(ComboBox.TextProperty)?.UpdateSource();
    }
  }
}
