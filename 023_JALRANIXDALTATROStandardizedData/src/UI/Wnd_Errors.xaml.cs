/*
 * Error window code-behind: builds its XAML content, then binds it to the given ErrorVM, which
 * must not be null.
 */
using System;
using System.Windows;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

namespace JALRANIX.DALTATRO.StandardizedData.Core.UI
{
    public partial class Wnd_Errors : Window
    {
        public Wnd_Errors(ErrorVM vm)
        {
            InitializeComponent();
            DataContext = vm ?? throw new ArgumentNullException(nameof(vm));
        }
    }
}
