/*
 * Lets the user reorder the view model's Families list by drag and drop. A drag starts from an
 * image bound to a FamilyData. When the pointer enters or moves over a list item, the handlers
 * allow a move only if that item is a different object from the dragged one, and a top border
 * marks where the family will land. A drop moves the dragged family to the target's index and
 * clears that border, and leaving the item clears it too.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Execute;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Execute
{
    /// <summary>
    /// Logique d'interaction pour UC_SelectFamilies.xaml
    /// </summary>
    public partial class UC_SelectFamilies
    {
        public UC_SelectFamilies()
        {
            InitializeComponent();
        }

        private void Image_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed ||
                sender is not FrameworkElement image ||
                image.DataContext is not FamilyData family)
                return;

            // The family object itself is the drag payload, so the drop targets look it up by
            // typeof(FamilyData).
            DragDrop.DoDragDrop(image, image.DataContext, DragDropEffects.Move);
        }

        private void Border_DragOver(object sender, DragEventArgs e)
        {
            if (sender is not FrameworkElement element)
                return;

            object dropItem = element.DataContext;
            object dragItem = null;

            if (e.Data.GetDataPresent(typeof(FamilyData)))
            {
                dragItem = e.Data.GetData(typeof(FamilyData));
            }

            // The != operator on object compares references, so hovering over the dragged family
            // itself shows no drop effect.
            e.Effects = dragItem != dropItem ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private void Border_Drop(object sender, DragEventArgs e)
        {
            if (sender is not ListViewItem listViewItem ||
                listViewItem.DataContext is not FamilyData dropFamilyData)
                return;

            if (!e.Data.GetDataPresent(typeof(FamilyData)))
            {
                return;
            }

            // Get the family being moved
            FamilyData dragFamily = e.Data.GetData(typeof(FamilyData)) as FamilyData;
            // Dropping a family onto itself, or with no FamilySelectVM behind the control, changes
            // nothing.
            if (dragFamily == dropFamilyData ||
                DataContext is not FamilySelectVM viewModel)
                return;

            // Both indexes are read from the collection at drop time. For example, dragging the
            // fourth family onto the second calls Move(3, 1).
            viewModel.Families.Move(viewModel.Families.IndexOf(dragFamily), viewModel.Families.IndexOf(dropFamilyData));

            // Reset border
            listViewItem.BorderThickness = new Thickness(0);
        }

        private void Border_DragLeave(object sender, DragEventArgs e)
        {
            if (sender is not ListViewItem element)
                return;

            // Removes the insertion marker when the pointer leaves the item without dropping.
            element.BorderThickness = new Thickness(0);
        }

        private void Border_DragEnter(object sender, DragEventArgs e)
        {
            if (sender is not FrameworkElement element)
                return;

            object dropItem = element.DataContext;
            object dragItem = null;

            if (e.Data.GetDataPresent(typeof(FamilyData)))
            {
                dragItem = e.Data.GetData(typeof(FamilyData));
            }

            e.Effects = dragItem != dropItem ? DragDropEffects.Move : DragDropEffects.None;

            if (dragItem != dropItem)
            {
                // Apply border line change
                if (sender is ListViewItem listViewItem)
                {
                    // A 3-pixel top border marks the item above which the dragged family will be
                    // placed.
                    listViewItem.BorderThickness = new Thickness(0, 3, 0, 0);
                }
            }

            e.Handled = true;
        }
    }
}
