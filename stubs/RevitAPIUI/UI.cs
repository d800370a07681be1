// Stand-in for the Revit UI API (the host can't be had): Autodesk.Revit.UI applications, documents, commands and external events.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public enum ExternalEventRequest { Accepted = 0, Pending = 1, Denied = 2 }

    /// <summary>Raise calls the handler's Execute at once with the UIApplication given to SetApplication (the host would call it when idle).</summary>
    public partial class ExternalEvent : IDisposable
    {
        private readonly IExternalEventHandler _handler;
        private ExternalEvent(IExternalEventHandler handler) { _handler = handler; }

        /// <summary>Stand-in: the application handed to handlers; without one, Raise only reports Pending.</summary>
        public static UIApplication Application { get; set; }

        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent(handler ?? throw new Exceptions.ArgumentNullException(nameof(handler)));
        public bool IsPending { get; private set; }

        public ExternalEventRequest Raise()
        {
            if (Application == null) { IsPending = true; return ExternalEventRequest.Pending; }
            IsPending = false;
            _handler.Execute(Application);
            return ExternalEventRequest.Accepted;
        }

        public void Dispose() { }
    }

    public partial class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; set; }
        public View View => Application?.ActiveUIDocument?.ActiveView;
    }

    public partial class UIApplication
    {
        private UIDocument _active;
        public UIApplication(Autodesk.Revit.ApplicationServices.Application revitApplication) { Application = revitApplication; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        /// <summary>The active document: the one set here, else the first open project of the application.</summary>
        public UIDocument ActiveUIDocument
        {
            get
            {
                if (_active != null && _active.Document.IsValidObject) return _active;
                var doc = Application.Documents.FirstOrDefault(x => !x.IsLinked && !x.IsFamilyDocument) ?? Application.Documents.FirstOrDefault();
                return doc == null ? null : _active = new UIDocument(doc);
            }
            // Only this stub has a setter here; in Revit, ActiveUIDocument is read-only.
            set => _active = value;
        }
        public IntPtr MainWindowHandle { get; set; } = IntPtr.Zero;
        /// <summary>
        /// Nothing in this stub raises Idling, whereas Revit raises it whenever it is idle.
        /// </summary>
        public event EventHandler<IdlingEventArgs> Idling;
    }

    public partial class UIDocument
    {
        public UIDocument(Document document) { Document = document; Selection = new Selection.Selection(); }
        public Document Document { get; }
        public Selection.Selection Selection { get; }
        public View ActiveView { get; set; }
        /// <summary>Stand-in: the ids last passed to ShowElements.</summary>
        public ICollection<ElementId> ShownElementIds { get; private set; } = new List<ElementId>();
        public void ShowElements(ICollection<ElementId> elementIds) => ShownElementIds = elementIds.ToList();
        public void ShowElements(ElementId elementId) => ShownElementIds = new List<ElementId> { elementId };
        public void ShowElements(Element element) => ShowElements(element.Id);
    }

    /// <summary>
    /// Only Light is defined in this stub; Revit's UITheme also has Dark.
    /// </summary>
    public enum UITheme { Light = 0 }

    public static class UIThemeManager
    {
        public static UITheme CurrentTheme { get; set; } = UITheme.Light;
    }

    public enum TaskDialogCommandLinkId { CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    /// <summary>Shows nothing: Show records the dialog and returns NextResult (default: the first command link, else Ok).</summary>
    public partial class TaskDialog
    {
        private readonly List<(TaskDialogCommandLinkId Id, string Text)> _links = new();

        /// <summary>Stand-in: the answer the next dialog gives, once; and the dialogs shown.</summary>
        public static TaskDialogResult? NextResult { get; set; }
        public static IList<TaskDialog> Shown { get; } = new List<TaskDialog>();

        public TaskDialog(string title) { Title = title; }
        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }
        public IList<(TaskDialogCommandLinkId Id, string Text)> CommandLinks => _links.ToList();

        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent) => _links.Add((id, mainContent));
        /// <summary>
        /// This stub drops the supporting content; Revit shows it under the link's main text.
        /// </summary>
        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent, string supportingContent) => _links.Add((id, mainContent));

        public TaskDialogResult Show()
        {
            Shown.Add(this);
            var result = NextResult ?? (_links.Count > 0 ? (TaskDialogResult)(int)_links[0].Id : TaskDialogResult.Ok);
            NextResult = null;
            return result;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) => new TaskDialog(title) { MainInstruction = mainInstruction }.Show();
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons }.Show();
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public partial class Selection
    {
        private List<ElementId> _ids = new();
        public ICollection<ElementId> GetElementIds() => _ids.ToList();
        public void SetElementIds(ICollection<ElementId> elementIds) => _ids = elementIds.ToList();
    }
}

namespace Autodesk.Revit.UI.Events
{
    public partial class IdlingEventArgs : Autodesk.Revit.DB.Events.RevitAPIEventArgs { }

    public partial class ThemeChangedEventArgs : Autodesk.Revit.DB.Events.RevitAPIEventArgs { }
}
