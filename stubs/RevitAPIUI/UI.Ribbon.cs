// Stand-in for the Revit UI API (the host can't be had): the ribbon of Autodesk.Revit.UI, recorded in memory, and the WPF-based PreviewControl.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public partial class UIControlledApplication
    {
        /// <summary>
        /// Nothing in this stub raises Idling or ThemeChanged, whereas Revit raises Idling whenever
        /// it is idle.
        /// </summary>
        private readonly List<string> _tabs = new();
        private readonly List<RibbonPanel> _panels = new();

        public UIControlledApplication(ControlledApplication controlledApplication) { ControlledApplication = controlledApplication; }
        public ControlledApplication ControlledApplication { get; }

        public event EventHandler<IdlingEventArgs> Idling;
        public event EventHandler<ThemeChangedEventArgs> ThemeChanged;

        public void CreateRibbonTab(string tabName)
        {
            if (string.IsNullOrEmpty(tabName)) throw new Exceptions.ArgumentNullException(nameof(tabName));
            if (_tabs.Contains(tabName)) throw new Exceptions.ArgumentException("Tab with the same name already exists.");
            _tabs.Add(tabName);
        }

        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel("Add-Ins", panelName);

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (tabName != "Add-Ins" && !_tabs.Contains(tabName)) throw new Exceptions.ArgumentException("The tab does not exist.");
            if (_panels.Any(x => x.TabName == tabName && x.Name == panelName)) throw new Exceptions.ArgumentException("Panel with the same name already exists.");
            var panel = new RibbonPanel(tabName, panelName);
            _panels.Add(panel);
            return panel;
        }
    }

    public partial class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new();
        internal RibbonPanel(string tabName, string name) { TabName = tabName; Name = name; Title = name; }
        public string Name { get; }
        public string Title { get; set; }
        internal string TabName { get; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (_items.Any(x => x != null && x.Name == itemData.Name)) throw new Exceptions.ArgumentException("An item with the same name already exists in the panel.");
            var item = itemData.Make();
            _items.Add(item);
            return item;
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2) => Stack(item1, item2);
        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3) => Stack(item1, item2, item3);
        private IList<RibbonItem> Stack(params RibbonItemData[] data) => data.Select(AddItem).ToList();

        public void AddSeparator() => _items.Add(null);
    }

    public abstract partial class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        internal ContextualHelp Help { get; private set; }
        public void SetContextualHelp(ContextualHelp contextualHelp) => Help = contextualHelp;
        internal abstract RibbonItem Make();
    }

    public abstract partial class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name) { Text = text; }
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
    }

    public partial class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
        internal override RibbonItem Make() => new PushButton(this);
    }

    public abstract partial class RibbonItem
    {
        protected RibbonItem(RibbonItemData data) { Name = data.Name; ToolTip = data.ToolTip; LongDescription = data.LongDescription; Help = data.Help; }
        public string Name { get; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        internal ContextualHelp Help { get; private set; }
        public void SetContextualHelp(ContextualHelp contextualHelp) => Help = contextualHelp;
    }

    public partial class RibbonButton : RibbonItem
    {
        protected RibbonButton(ButtonData data) : base(data) { Image = data.Image; LargeImage = data.LargeImage; }
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
    }

    public partial class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data) { ClassName = data.ClassName; AssemblyName = data.AssemblyName; AvailabilityClassName = data.AvailabilityClassName; }
        public string ClassName { get; }
        public string AssemblyName { get; }
        public string AvailabilityClassName { get; set; }
    }

    public enum ContextualHelpType { None = 0, Url = 1 }

    public partial class ContextualHelp
    {
        /// <summary>
        /// This stub keeps neither argument, unlike Revit's ContextualHelp, which stores the help
        /// type and path.
        /// </summary>
        public ContextualHelp(ContextualHelpType helpType, string helpPath) { }
    }

    /// <summary>A blank WPF control in place of the host's live model view.</summary>
    public partial class PreviewControl : System.Windows.Controls.ContentControl, IDisposable
    {
        public PreviewControl(Document document, ElementId viewId) { }
        public void Dispose() { }
    }
}
