/*
 * Shows a check's result list in a grid view whose columns are rebuilt each time the DataContext
 * changes. Only columns for fields that at least one item actually fills are added, so
 * element-style items and file-style items share one grid. A per-row button raises ShowElement
 * with that row's element ID for a host to handle. Mouse wheel input over the list is handed on to
 * the parent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using JALRANIX.DALTATRO.Common.Core.Extensions;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using JALRANIX.DALTATRO.ModelChecker.API;

using Microsoft.Win32;

namespace JALRANIX.DALTATRO.ModelChecker.Core;

/// <summary>
/// Interaction logic for UC_Result.xaml
/// </summary>
public partial class UC_Result
{
    /// <summary>
    /// Receives the ID of the element in the clicked row.
    /// </summary>
    public delegate void ShowDelegate(long elemId);

    /// <summary>
    /// Raised only for rows bound to an ElementDataRevit; with no subscribers the null-conditional
    /// call does nothing.
    /// </summary>
    public event ShowDelegate ShowElement;

    public UC_Result()
    {
        InitializeComponent();
    }

    #region RESULT
    
    private void Button_Click(object sender, RoutedEventArgs e)
    {
        // Rows bound to ElementDataCad or any other type are ignored, so their button has no
        // effect.
        if (sender is not Button b || b.DataContext is not ElementDataRevit el)
            return;

        ShowElement?.Invoke(el.ID);
    }

    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Continues only when DataContext is a Check whose CheckResult is non-null and has
        // ShowList true; in any other case it returns early and the columns from the previous
        // context stay as they were.
        if (DataContext is not Check { CheckResult.ShowList: true } c)
            return;

        #region Check what fields are available

        // Each flag is true when any item of that type has the field set. For example, with three
        // items where only one has FamilyName "Door", hasFamily is true and the Family column is
        // shown. The list is enumerated once for each flag.
        var hasRevitElements = c.CheckResult.ListItems.OfType<ElementDataRevit>().Any();
        var hasCategory = c.CheckResult.ListItems.OfType<ElementDataRevit>().Any(x => !string.IsNullOrEmpty(x.CategoryName));
        var hasFamily = c.CheckResult.ListItems.OfType<ElementDataRevit>().Any(x => !string.IsNullOrEmpty(x.FamilyName));
        var hasType = c.CheckResult.ListItems.OfType<ElementDataRevit>().Any(x => !string.IsNullOrEmpty(x.TypeName));
        var hasName = c.CheckResult.ListItems.OfType<ElementDataRevit>().Any(x => !string.IsNullOrEmpty(x.Name));
        // An ID of -1 counts as no ID.
        var hasId = c.CheckResult.ListItems.OfType<ElementDataRevit>().Any(x => x.ID != -1);

        // The same test for the file-based item type; a list can mix both types, and then columns
        // for both appear.
        var hasFileName = c.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.FileName));
        var hasFilePath = c.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.FilePath));
        var hasPropertySetName = c.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.PropertySetName));
        var hasPropertyName = c.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.PropertyName));
        var hasPropertyValue = c.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.PropertyValue));
        var hasSoftwareObjectType = c.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.SoftwareObjectType));
        var hasObjectType = c.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.ObjectType));
        var hasObjectName = c.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.ObjectName));
        var hasObjectHandle = c.CheckResult.ListItems.OfType<ElementDataCad>().Any(x => !string.IsNullOrEmpty(x.ObjectHandle));

        #endregion

        #region Fill Column helping DataModel

        // The grid is cleared and rebuilt in a fixed order: Show, optional Count, the element
        // fields, ID, the file fields, then Value.
        GvFailures.Columns.Clear();
        // Column definitions are looked up as resources by key, so the headers and cell templates
        // live in XAML rather than here.
        GvFailures.Columns.Add(TryFindResource("GvcShow") as GridViewColumn);

        // Count and Value depend on flags of the result itself, not on the content of its items.
        if (c.CheckResult.ShowCountColumn)
            GvFailures.Columns.Add(TryFindResource("GvcCount") as GridViewColumn);
        
        if (hasCategory)
            GvFailures.Columns.Add(TryFindResource("GvcCategory") as GridViewColumn);

        if (hasFamily)
            GvFailures.Columns.Add(TryFindResource("GvcFamily") as GridViewColumn);

        if (hasType)
            GvFailures.Columns.Add(TryFindResource("GvcType") as GridViewColumn);

        if (hasName)
            GvFailures.Columns.Add(TryFindResource("GvcName") as GridViewColumn);

        // Shown only when some ElementDataRevit item has an ID other than -1.
        if (hasRevitElements && hasId)
            GvFailures.Columns.Add(TryFindResource("GvcId") as GridViewColumn);

        if (hasFileName)
            GvFailures.Columns.Add(TryFindResource("GvcFileName") as GridViewColumn);

        if (hasFilePath)
            GvFailures.Columns.Add(TryFindResource("GvcFilePath") as GridViewColumn);

        if (hasPropertySetName)
            GvFailures.Columns.Add(TryFindResource("GvcPropertySetName") as GridViewColumn);

        if (hasPropertyName)
            GvFailures.Columns.Add(TryFindResource("GvcPropertyName") as GridViewColumn);

        if (hasPropertyValue)
            GvFailures.Columns.Add(TryFindResource("GvcPropertyValue") as GridViewColumn);

        if (hasSoftwareObjectType)
            GvFailures.Columns.Add(TryFindResource("GvcSoftwareObjectType") as GridViewColumn);
        
        if (hasObjectType)
            GvFailures.Columns.Add(TryFindResource("GvcObjectType") as GridViewColumn);
        
        if (hasObjectName)
            GvFailures.Columns.Add(TryFindResource("GvcObjectName") as GridViewColumn);

        if (hasObjectHandle)
            GvFailures.Columns.Add(TryFindResource("GvcObjectHandle") as GridViewColumn);

        // Added last when requested, so it is always the rightmost column.
        if (c.CheckResult.ShowValues)
            GvFailures.Columns.Add(TryFindResource("GvcValue") as GridViewColumn);
        #endregion
    }

    /// <summary>
    /// Handles the preview wheel event so that the wheel input is passed to the parent through
    /// PassScrollingEventToParent.
    /// </summary>
    private void ListView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (sender is not ListView lv)
            return;

        lv.PassScrollingEventToParent(MouseWheelEvent, e);
    }
    #endregion
}
