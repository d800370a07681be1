using System;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.App
{
    /// <summary>
    /// Session hooks of the classification manager: keeps its tabs in step with the active
    /// document and selection, and hands an assignment to the external event.
    /// </summary>
    public static class CMApp
    {
        private static string _lastState;

        public static ExternalEvent EventAssign { get; set; }

        /// <summary>
        /// The pending assignment, run by <see cref="ExtEventAssign"/>.
        /// </summary>
        public static ClassificationDatabaseVM AssignDatabase { get; set; }
        /// <summary>
        /// The workbook of <see cref="AssignDatabase"/>; the parameters it defines are bound before writing.
        /// </summary>
        public static ClassificationDatabase AssignDb { get; set; }
        public static ClassificationSystem AssignSystem { get; set; }
        public static ValueEntry AssignValue { get; set; }
        public static bool AssignBlankOnly { get; set; }
        public static bool AssignCobie { get; set; }

        /// <summary>
        /// Handler of <see cref="ManagerVM.AssignRequested"/>.
        /// </summary>
        public static void OnAssignRequested(object sender, ValueEntry value)
        {
            var manager = (ManagerVM)sender;
            AssignDatabase = manager.SelectedMainTab as ClassificationDatabaseVM;
            AssignDb = AssignDatabase?.DB;
            AssignSystem = manager.SelectedSystem?.System;
            AssignValue = value;
            AssignBlankOnly = manager.BlankOnly;
            AssignCobie = manager.ShowCOBieOptions;
            EventAssign?.Raise();
        }

        public static void Idling(object sender, IdlingEventArgs e)
        {
            // While the manager is closed, modal pickers may change its tab states, so the next
            // open refreshes them.
            if (!ServiceManagerStandardizedData.UIManager.IsUIOpen || !(sender is UIApplication uiApp) || uiApp.ActiveUIDocument == null)
            {
                _lastState = null;
                return;
            }

            var doc = uiApp.ActiveUIDocument.Document;
            var ids = uiApp.ActiveUIDocument.Selection.GetElementIds().ToList();
            var state = doc.PathName + doc.Title + "|" + string.Join(",", ids.Select(x => x.ToString()));
            if (state == _lastState)
                return;
            _lastState = state;

            var elements = ids.Select(doc.GetElement).Where(x => x != null).ToList();
            var manager = ServiceManagerStandardizedData.ManagerService.GetManager();
            manager.IsProjectDocument = !doc.IsFamilyDocument;
            manager.SetTabEnable(elements.Any(x => x is SpatialElement || x is Zone), elements.Any(x => !(x is SpatialElement || x is Zone)),
                manager.ShowCOBieOptions, doc.IsFamilyDocument, false, true);
            var categoryNames = elements.Where(x => x.Category != null).Select(x => x.Category.Name).Distinct().ToList();
            foreach (var db in manager.DBs)
                db.SetCategoryFilter(categoryNames);
        }

        public static void DocumentClosed(object sender, DocumentClosedEventArgs e)
        {
            _lastState = null;
            if (sender is Application app && app.Documents.IsEmpty)
                ServiceManagerStandardizedData.UIManager.HideUI();
        }

        public static void DocumentOpened(object sender, DocumentOpenedEventArgs e)
        {
            _lastState = null;
        }

        public static void DocumentCreated(object sender, DocumentCreatedEventArgs e)
        {
            _lastState = null;
        }
    }
}
