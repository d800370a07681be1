/*
 * A user control whose edit, copy and delete buttons each raise a matching event that passes the
 * control itself, so the owner can tell which preview was clicked and act on it; the control does
 * no editing, copying or deleting on its own.
 */
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.ModelChecker.Core;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
    /// <summary>
    /// Interaction logic for UC_CheckPreview.xaml
    /// </summary>
    public partial class UC_CheckPreview : UserControl
    {
        public delegate void CopyCheckDelegate(UC_CheckPreview sender);
        public delegate void DeleteCheckDelegate(UC_CheckPreview sender);
        public delegate void EditCheckDelegate(UC_CheckPreview sender);

        public event EditCheckDelegate? EditCheck;

        public event CopyCheckDelegate? CopyCheck;

        public event DeleteCheckDelegate? DeleteCheck;

        public UC_CheckPreview()
        {
            InitializeComponent();
        }

        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            // With no handler attached, the null-conditional call does nothing, so a click on an
            // unwired control is ignored.
            this.EditCheck?.Invoke(this);
        }

        private void BtnCopy_Click(object sender, RoutedEventArgs e)
        {
            this.CopyCheck?.Invoke(this);
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteCheck?.Invoke(this);
        }
    }
}
