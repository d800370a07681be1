/*
 * Lets the user pick the elements to export. GetSelection reads the mapped categories, their types
 * and instances, and their current flags into a view model, and the selection dialog edits it.
 * SetExportElementsService then writes the choice back while a progress window follows its
 * progress events. Type, category and storage-type errors from that write are shown in one
 * feedback list, and an exception closes the progress window and fails the command.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.Core.Modify;
using JALRANIX.DALTATRO.COBie.Core.QC;
using JALRANIX.DALTATRO.COBie.Revit.API;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using DALTATRO.Common.RevitAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interop;

namespace JALRANIX.DALTATRO.COBie.Revit.Shell
{
    /// <summary>Chooses the types and instances that are exported.</summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdSelect : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var doc = commandData.Application.ActiveUIDocument.Document;
            if (!SharedRevit.ValidateDocument(doc)) return Result.Failed;
            var rep = UtilityRevit.GetDocumentRepository(doc);

            var vm = GetSelection(doc, rep.ParameterMap);
            var dlg = new Dlg_Select(vm);
            new WindowInteropHelper(dlg).Owner = commandData.Application.MainWindowHandle;
            if (dlg.ShowDialog() != true) return Result.Cancelled;

            var prog = new Dlg_Progress(string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_CE_Short));
            new WindowInteropHelper(prog).Owner = commandData.Application.MainWindowHandle;
            try
            {
                var svc = new SetExportElementsService(doc);
                svc.ProgressChanged += prog.UpdateProgress;
                prog.Show();
                // The same parameter map used to build the selection is handed to the service.
                var result = svc.SetCurrentElements(vm, rep.ParameterMap);
                prog.Close();
                // Errors are listed type errors first, then category errors, then storage-type
                // errors; an empty list shows no feedback.
                var errors = result.TypeErrors.Concat(result.CategoryErrors).Concat(result.StorageTypeErrors).ToList();
                if (errors.Any())
                {
                    var fb = new Dlg_Feedback(string.Join(Environment.NewLine, errors));
                    new WindowInteropHelper(fb).Owner = commandData.Application.MainWindowHandle;
                    fb.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                prog.Close();
                AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short, CommonResources.DefaultText_Error, ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// The categories of the "COBie" and "COBie.Type" mappings with their types and instances,
        /// checked as their export flags stand. Instances whose type is not an element type of the
        /// category (runs, curtain panels) get a type entry of their own.
        /// </summary>
        internal static IdentifyVM GetSelection(Document doc, ParameterMap map)
        {
            // Instance flags are read from the parameter mapped to "COBie", type flags from the
            // one mapped to "COBie.Type".
            var instParam = map.GetSingleParamName("COBie");
            var typeParam = map.GetSingleParamName("COBie.Type");
            var categories = new List<CategoryDataModify>();
            // Distinct ensures a category mapped under both roots, or in several mappings, is
            // listed once.
            foreach (var bicId in map.Mappings.Where(x => x.RootParameterName == "COBie" || x.RootParameterName == "COBie.Type").SelectMany(x => x.BICategories).Distinct())
            {
                var bic = bicId.GetBuiltInCategoryObject();
                // The display name falls back to the enum name when the model has no category for
                // it.
                var cat = new CategoryDataModify(doc.Settings.Categories.get_Item(bic)?.Name ?? bic.ToString(), bicId, bic.ToString());
                var instances = new FilteredElementCollector(doc).OfCategory(bic).WhereElementIsNotElementType().ToList();
                // Types are keyed by numeric id so that instance groups can be matched against
                // them.
                var types = new FilteredElementCollector(doc).OfCategory(bic).WhereElementIsElementType().ToDictionary(x => x.Id.GetIdNumericValue());
                // Groups are the instances' type ids united with every type id, so types without
                // instances still appear. For example, types {5,7} with instances of types 5 and 9
                // give groups 5, 9, 7.
                foreach (var g in instances.GroupBy(x => x.GetTypeId().GetIdNumericValue()).Select(x => x.Key).Union(types.Keys).ToList())
                {
                    // An id with no element type in the category (9 above) is named after the
                    // category and starts checked; otherwise its flag comes from the type's
                    // parameter.
                    var type = new TypeData(g, types.TryGetValue(g, out var t) ? t.Name : cat.CategoryName) { IsChecked = t == null ? true : GetFlag(t, typeParam) };
                    foreach (var inst in instances.Where(x => x.GetTypeId().GetIdNumericValue() == g))
                        type.Instances.Add(new InstanceData(inst.Id.GetIdNumericValue(), inst.Name) { IsChecked = GetFlag(inst, instParam) });
                    cat.Types.Add(type);
                }
                if (cat.HasTypes) categories.Add(cat);
            }
            return new IdentifyVM(categories);
        }

        /// <summary>
        /// Yields null when the parameter is missing or not an integer; otherwise true only for the
        /// value 1, so 0 or 2 both read as false.
        /// </summary>
        private static bool? GetFlag(Element e, string paramName)
        {
            var p = e.LookupParameter(paramName);
            return p == null || p.StorageType != StorageType.Integer ? null : p.AsInteger() == 1;
        }
    }
}
