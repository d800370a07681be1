/*
 * Edits the ordered field list of the NamingConfiguration bound as this control's DataContext. Add
 * appends a field and remove deletes the field bound to the clicked button. Fields are reordered
 * by dragging from an element bound to a NamingFieldData onto another field's border. The drag
 * carries the field object itself, which Drop then moves within the same list.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction logic for UC_Naming.xaml
    /// </summary>
    public partial class UC_Naming : UserControl
    {
        public UC_Naming()
        {
            InitializeComponent();
        }

        private void btn_Add_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is NamingConfiguration naming))
                return;

            // Each click appends one more field at the end of the list, preset to
            // ParameterCategory.
            naming.Fields.Add(new NamingFieldData()
            {
                FieldValue = API.Enums.NameFields.ParameterCategory
            });
        }

        private void btn_Remove_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is NamingConfiguration naming))
                return;

            if (!(sender is Button btn))
                return;

            // The button is bound to the field it removes; a field not in the list leaves it
            // unchanged.
            if (!(btn.DataContext is NamingFieldData field))
                return;

            naming.Fields.Remove(field);
        }

        private void Image_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            if (!(sender is FrameworkElement element))
                return;

            // Only a move with the left button held starts a drag, and the bound NamingFieldData
            // itself is the payload.
            if (element.DataContext is NamingFieldData)
            {
                // Start drag/drop
                DragDrop.DoDragDrop(element, element.DataContext, DragDropEffects.Move);
            }
        }

        private void Border_DragOver(object sender, DragEventArgs e)
        {
            if (!(sender is FrameworkElement element))
                return;

            object target = element.DataContext;
            object data = null;

            if (e.Data.GetDataPresent(typeof(NamingFieldData)))
            {
                data = e.Data.GetData(typeof(NamingFieldData));
            }

            // Allow if the drag data is a NamingFieldData and not the same element
            e.Effects = (data != target) ? DragDropEffects.Move : DragDropEffects.None;

            // Compares the payload with the hovered element's data by reference, so dragging a
            // field onto its own border yields None; the configuration's list is not consulted.
            e.Handled = true;
        }

        private void Border_Drop(object sender, DragEventArgs e)
        {
            if (!(sender is Border border))
                return;

            if (!(border.DataContext is NamingFieldData target))
                return;

            if (!e.Data.GetDataPresent(typeof(NamingFieldData)))
                return;

            // Move item
            if (!(e.Data.GetData(typeof(NamingFieldData)) is NamingFieldData data) || data == target)
                return;

            if (!(DataContext is NamingConfiguration naming))
                return;

            // Uses the same index rule as the mapping view: with A, B, C, dropping A on C gives B,
            // C, A, and dropping C on A gives C, A, B.
            naming.Fields.Move(naming.Fields.IndexOf(data), naming.Fields.IndexOf(target));

            // Clears the top-edge marker set by DragEnter.
            border.BorderThickness = new Thickness(0);
        }

        private void Border_DragLeave(object sender, DragEventArgs e)
        {
            if (!(sender is Border border))
                return;

            border.BorderThickness = new Thickness(0);
        }

        private void Border_DragEnter(object sender, DragEventArgs e)
        {
            if (!(sender is FrameworkElement element))
                return;

            object target = element.DataContext;
            object data = null;

            if (e.Data.GetDataPresent(typeof(NamingFieldData)))
            {
                data = e.Data.GetData(typeof(NamingFieldData));
            }

            // Allow if the drag data is a NamingFieldData and not the same element
            e.Effects = (data != target) ? DragDropEffects.Move : DragDropEffects.None;

            if (data != target)
            {
                if (sender is Border border)
                {
                    // Always the top edge, whichever way the field travels, whereas the mapping
                    // view picks top or bottom by index.
                    border.BorderThickness = new Thickness(0, 3, 0, 0);
                }
            }
            e.Handled = true;
        }
    }
}
