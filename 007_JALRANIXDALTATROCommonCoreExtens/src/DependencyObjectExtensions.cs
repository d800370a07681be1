/*
 * Helpers that search the WPF visual tree and hand mouse-wheel scrolling to an outer element.
 * GetVisualParent walks upward, GetFirstVisualChild and FindVisualChildren search downward
 * depth-first, and PassScrollingEventToParent uses GetFirstVisualChild to locate the inner
 * ScrollViewer. That method re-raises the wheel event on the viewer's parent once the viewer
 * cannot scroll further.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace JALRANIX.DALTATRO.Common.Core.Extensions
{
    /// <summary>
    /// 依赖对象助手类
    /// </summary>
    public static class DependencyObjectExtensions
    {

        /// <summary>
        /// 找到指定类型的父对象,不递归
        /// </summary>
        /// <typeparam name="T">指定类型</typeparam>
        /// <param name="child">当前依赖对象</param>
        /// <returns>指定类型的依赖对象</returns>
        public static T GetVisualParent<T>(this DependencyObject child) where T : Visual
        {
            // The start object is tested too, so a child that is already a T is returned
            // unchanged. The result is null if no ancestor matches.
            while ((child != null) && !(child is T))
            {
                child = System.Windows.Media.VisualTreeHelper.GetParent(child);
            }
            return child as T;
        }



        /// <summary>
        /// 找到指定类型的子对象,递归
        /// </summary>
        /// <typeparam name="T">指定类型</typeparam>
        /// <param name="parent">当前依赖对象</param>
        /// <returns>指定类型的依赖对象</returns>
        public static DependencyObject GetFirstVisualChild<T>(this DependencyObject parent)
        {
            if (parent == null)
                return null;

            // The search is depth-first in child order, and each child is tested before its own
            // descendants. The parent itself is never tested.
            for (int i = 0; i <= System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent) - 1; i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);

                if (child is T)
                    return child;
                var childOfChild = GetFirstVisualChild<T>(child);

                if (childOfChild != null)
                    return childOfChild;
            }

            return null;
        }



        /// <summary>
        /// 找到指定类型的子对象,递归
        /// </summary>
        /// <typeparam name="T">指定类型</typeparam>
        /// <param name="parent">当前依赖对象</param>
        /// <returns>所有该类型的依赖对象列表</returns>
        public static List<DependencyObject> FindVisualChildren<T>(this DependencyObject parent)
        {
            if (parent == null)
                return null;

            List<DependencyObject> resultList = new List<DependencyObject>();

            // A node that matches is still searched, so nested matches are all collected in
            // pre-order. A leaf yields an empty list, so only a null parent yields null.
            for (int i = 0; i <= System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent) - 1; i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);

                if (child is T)
                    resultList.Add(child);

                var colChildren = FindVisualChildren<T>(child);
                if (colChildren != null)
                    resultList.AddRange(colChildren);


            }

            return resultList;
        }



        /// <summary>
        /// 把滚轮事件传递给父级
        /// </summary>
        /// <param name="sourceControl">需要传递事件的source控件</param>
        /// <param name="mouseWheelEvent">路由事件</param>
        /// <param name="e">事件参数</param>
        public static void PassScrollingEventToParent(this UIElement sourceControl, RoutedEvent mouseWheelEvent, MouseWheelEventArgs e)
        {
            // The ScrollViewer must be a descendant, because sourceControl itself is not tested.
            // An event that is already handled is ignored.
            if (e.Handled || sourceControl.GetFirstVisualChild<ScrollViewer>() is not ScrollViewer scrollViewer)
                return;

            // A positive Delta means the wheel turned up, and offset 0 means the viewer is at its
            // top.
            if ((e.Delta > 0) && (scrollViewer.VerticalOffset == 0))
            {
                // The original event is marked handled so the inner viewer does not also act on
                // it. A new args object carries the same device, timestamp and delta to the
                // parent.
                e.Handled = true;
                var eventArg = new System.Windows.Input.MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                {
                    RoutedEvent = mouseWheelEvent,
                    Source = sourceControl
                };
                (scrollViewer.Parent as UIElement)?.RaiseEvent(eventArg);

            }
            else if ((e.Delta <= 0) && (scrollViewer.VerticalOffset >= scrollViewer.ExtentHeight - scrollViewer.ViewportHeight))
            {
                e.Handled = true;
                var eventArg = new System.Windows.Input.MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                {
                    RoutedEvent = mouseWheelEvent,
                    Source = sourceControl
                };
                (scrollViewer.Parent as UIElement)?.RaiseEvent(eventArg);
            }
        }
    }
}
