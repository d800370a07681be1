/*
 * Code-behind for the Excel export options dialog. It requires an ExcelExportVM, binds it as data
 * context, and maps the view model's CloseDialog event onto DialogResult, which closes the modal
 * window.
 */
using System;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.Core;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
    /// <summary>
    /// Interaction logic for Dlg_ExcelExportOptions.xaml
    /// </summary>
    public partial class Dlg_ExcelExportOptions
    {
        public Dlg_ExcelExportOptions(ExcelExportVM vm)
        {
            if (vm == null) throw new ArgumentNullException(nameof(vm));

            InitializeComponent();

            vm.CloseDialog += result => DialogResult = result;
            DataContext = vm;
        }
    }
}
