/*
 * Edits the field list of one ParameterMapping. Buttons add, reset and remove fields, and a browse
 * button raises BrowseParameters so a subscriber can choose a parameter for a field. Dragging from
 * an element bound to a field carries that field object as the drag data. The Border handlers
 * compare that field with the field bound to the border under the pointer, then reorder the list
 * on drop. DragOver, DragEnter, Drop and Remove read the mapping from this control's own
 * DataContext, while Add and Reset read it from the clicked button's DataContext.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Localization;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction logic for UC_MappingDetails.xaml
    /// </summary>
    public partial class UC_MappingDetails : UserControl
    {
        /// <summary>
        /// Raised with the field whose browse button was clicked; the control does no lookup itself
        /// and leaves that to the subscriber.
        /// </summary>
        public delegate void BrowseParametersDelegate(ParameterMappingField field);
        public event BrowseParametersDelegate BrowseParameters;

        public UC_MappingDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Add a new parameter field to the mapping.
        /// </summary>
        private void btn_AddField_Click(object sender, RoutedEventArgs e)
        {
            // The mapping comes from the button's binding, so a button not bound to a
            // ParameterMapping makes the click do nothing.
            if (!(sender is Button btn) || !(btn.DataContext is ParameterMapping mapping))
                return;

            // Default params
            ParameterMappingField field;

            // A single-parameter mapping gets a plain-text field with prompt text; a
            // multi-parameter mapping gets a field prompting for a parameter name, with
            // IsPlainText left at its own default.
            if (!mapping.SupportsMultipleParameters)
            {
                // Single parameter
                field = new ParameterMappingField
                {
                    Text = CobieResources.DefaultText_EnterText,
                    IsPlainText = true
                };
            }
            else
            {
                // Multiple parameters
                field = new ParameterMappingField
                {
                    Text = CobieResources.DefaultText_EnterParameterName
                };
            }

            // Add field
            mapping.Fields.Add(field);
        }

        private void btn_Reset_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button btn) || !(btn.DataContext is ParameterMapping mapping))
                return;

            // Reset fields
            mapping.Fields.Clear();
            // After clearing, the list holds exactly one non-plain-text field naming the mapping's
            // root parameter, so a reset never leaves the mapping empty.
            mapping.Fields.Add(new ParameterMappingField()
            {
                Text = mapping.RootParameterName,
                IsPlainText = false
            });
        }

        private void btn_Remove_Click(object sender, RoutedEventArgs e)
        {
            // Here the button is bound to the field to remove, not to the mapping; a field not in
            // the list leaves it unchanged.
            if (!(sender is Button btn) || !(DataContext is ParameterMapping mapping))
                return;

            if (!(btn.DataContext is ParameterMappingField field))
                return;

            // Remove Param
            mapping.Fields.Remove(field);
        }

        private void btn_BrowseParams_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button btn))
                return;

            if (!(btn.DataContext is ParameterMappingField field))
                return;

            // Does nothing when no handler is attached.
            BrowseParameters?.Invoke(field);
        }

        private void Image_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a move with the left button held starts a drag, and the payload is the field
            // object itself.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            if (!(sender is FrameworkElement element))
                return;

            if (element.DataContext is ParameterMappingField field)
            {
                // Start drag/drop
               DragDrop.DoDragDrop(element, field, DragDropEffects.Move);
            }
        }

        private void Border_DragOver(object sender, DragEventArgs e)
        {
            if (!(sender is FrameworkElement element))
                return;

            if (!(DataContext is ParameterMapping mapping))
                return;

            // target is whatever the hovered border is bound to; data stays null when the drag
            // carries no ParameterMappingField.
            object target = element.DataContext;
            object data = null;

            if (e.Data.GetDataPresent(typeof(ParameterMappingField)))
            {
                data = e.Data.GetData(typeof(ParameterMappingField));
            }

            // Allow if the drag data is a ParameterMappingField and not the same element
            e.Effects = (data != target && mapping.Fields.Contains(((ParameterMappingField)data)))
                ? DragDropEffects.Move
                : DragDropEffects.None;

            // Move is shown only when the dragged field is not the hovered element's data and
            // belongs to this mapping; a null payload fails the Contains test and gives None.
            e.Handled = true;
        }

        private void Border_Drop(object sender, DragEventArgs e)
        {
            if (!(sender is Border border))
                return;

            if (!(border.DataContext is ParameterMappingField target))
                return;

            // Drops of anything but a ParameterMappingField, and drops of a field onto its own
            // border, change nothing.
            if (!e.Data.GetDataPresent(typeof(ParameterMappingField)))
                return;

            // Move item
            if (!(e.Data.GetData(typeof(ParameterMappingField)) is ParameterMappingField data) || data == target)
                return;

            if (!(DataContext is ParameterMapping mapping))
                return;

            // The dragged field takes the target's index: with A, B, C, D, dropping A on C gives
            // B, C, A, D (A lands below C), and dropping D on B gives A, D, B, C (D lands above
            // B).
            mapping.Fields.Move(mapping.Fields.IndexOf(data), mapping.Fields.IndexOf(target));

            // Clears the drop marker that DragEnter drew on this border.
            border.BorderThickness = new Thickness(0);
        }

        private void Border_DragEnter(object sender, DragEventArgs e)
        {
            if (!(sender is Border border))
                return;

            if (!(DataContext is ParameterMapping mapping))
                return;

            if (!(border.DataContext is ParameterMappingField target))
                return;

            ParameterMappingField data = null;

            if (e.Data.GetDataPresent(typeof(ParameterMappingField)))
            {
                data = (ParameterMappingField)e.Data.GetData(typeof(ParameterMappingField));
            }

            // Unlike DragOver, this membership test checks the target field rather than the
            // dragged one.
            e.Effects = (data != target && mapping.Fields.Contains(target)) ? DragDropEffects.Move : DragDropEffects.None;

            if (data != target && mapping.Fields.Contains(target))
            {
                // The marker shows where Drop will put the field: a target above the dragged field
                // gets a 3-unit top edge, one below gets a bottom edge. With A, B, C, D and D
                // dragged, entering B (index 1 < 3) draws the top edge.
                border.BorderThickness = mapping.Fields.IndexOf(target) < mapping.Fields.IndexOf(data) ? new Thickness(0, 3, 0, 0) : new Thickness(0, 0, 0, 3);
            }
            e.Handled = true;
        }

        void Border_DragLeave(object sender, DragEventArgs e)
        {
            if (!(sender is Border border))
                return;

            // Removes the marker whenever the pointer leaves, whatever is being dragged.
            border.BorderThickness = new Thickness(0);
        }
    }
}
