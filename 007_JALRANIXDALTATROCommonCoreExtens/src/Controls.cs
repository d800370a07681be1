/*
 * Declares three WPF control subclasses with no members of their own, so they behave like their
 * base controls. Also declares two attached properties that each work through a change callback.
 * Image puts a picture into a content control. ShouldSelectItemOnMouseUp rewires a ListBox's mouse
 * handlers so that selection happens on release instead of press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace JALRANIX.DALTATRO.Common.Core
{
    public class DALTATROButton : Button
    {
    }

    public class AutodeskTabControl : TabControl
    {
    }

    public class AutodeskTabItem : TabItem
    {
    }

    /// <summary>
    /// Attached Image: a content control with no content shows the image.
    /// </summary>
    public static class ControlExtentions
    {
        public static readonly DependencyProperty ImageProperty = DependencyProperty.RegisterAttached(
            "Image", typeof(ImageSource), typeof(ControlExtentions), new PropertyMetadata(null, OnImageChanged));

        public static ImageSource GetImage(DependencyObject obj) => (ImageSource)obj.GetValue(ImageProperty);
        public static void SetImage(DependencyObject obj, ImageSource value) => obj.SetValue(ImageProperty, value);

        private static void OnImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Replaces the content only when it is empty or already an Image, so text or other
            // content set on the control is left alone.
            if (d is ContentControl control && (control.Content == null || control.Content is Image))
            {
                // Setting the property to null removes the image again.
                control.Content = e.NewValue == null ? null : new Image { Source = (ImageSource)e.NewValue };
            }
        }
    }

    /// <summary>
    /// When set on a ListBox, an item is selected on mouse up instead of mouse down.
    /// </summary>
    public static class BehaviorSelectOnMouseUp
    {
        public static readonly DependencyProperty ShouldSelectItemOnMouseUpProperty = DependencyProperty.RegisterAttached(
            "ShouldSelectItemOnMouseUp", typeof(bool), typeof(BehaviorSelectOnMouseUp), new PropertyMetadata(false, OnChanged));

        public static bool GetShouldSelectItemOnMouseUp(DependencyObject obj) => (bool)obj.GetValue(ShouldSelectItemOnMouseUpProperty);
        public static void SetShouldSelectItemOnMouseUp(DependencyObject obj, bool value) => obj.SetValue(ShouldSelectItemOnMouseUpProperty, value);

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not ListBox listBox) { return; }
            // Handlers are removed before they are added, so setting true twice does not attach
            // them twice. Setting false leaves none attached. Controls other than ListBox are
            // ignored.
            listBox.PreviewMouseLeftButtonDown -= OnMouseDown;
            listBox.PreviewMouseLeftButtonUp -= OnMouseUp;
            if ((bool)e.NewValue)
            {
                listBox.PreviewMouseLeftButtonDown += OnMouseDown;
                listBox.PreviewMouseLeftButtonUp += OnMouseUp;
            }
        }

        private static ListBoxItem GetItem(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked element to the ListBoxItem that contains it. A click
            // outside any item gives null.
            return ItemsControl.ContainerFromElement((ItemsControl)sender, e.OriginalSource as DependencyObject) as ListBoxItem;
        }

        private static void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled stops the ListBox from selecting on press, and the item's
            // own controls then see no press either. Clicks outside items are left alone.
            if (GetItem(sender, e) != null) { e.Handled = true; }
        }

        private static void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = GetItem(sender, e);
            // The item under the pointer at release is selected, which can differ from the pressed
            // item if the pointer moved.
            if (item != null) { item.IsSelected = true; }
        }
    }
}
