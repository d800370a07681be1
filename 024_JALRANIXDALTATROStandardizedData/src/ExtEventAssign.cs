/*
 * Runs, inside Revit's external event call, the assignment that CMApp stored when the manager
 * requested it. It binds the database's parameters, writes the value to family types or selected
 * project elements, optionally writes the COBie category parameters too, then tells the database
 * tab. Failures are collected rather than thrown, so one failing step does not hide the others,
 * and all of them are shown together at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Core;
using JALRANIX.DALTATRO.StandardizedData.Revit.API.Services;
using JALRANIX.DALTATRO.StandardizedData.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Revit.App;

namespace JALRANIX.DALTATRO.StandardizedData.Revit
{
    /// <summary>
    /// Writes the pending assignment of <see cref="CMApp"/> to the active document in one
    /// transaction: to the selected elements of a project, or to the types of a family.
    /// </summary>
    public class ExtEventAssign : IExternalEventHandler
    {
        private readonly IApplyService _applyService;

        public ExtEventAssign(IApplyService applyService)
        {
            _applyService = applyService ?? throw new ArgumentNullException(nameof(applyService));
        }

        public void Execute(UIApplication app)
        {
            var uiDoc = app.ActiveUIDocument;
            var system = CMApp.AssignSystem;
            var value = CMApp.AssignValue;
            // Nothing is written and no message is shown when no document is active or no system
            // or value was stored.
            if (uiDoc == null || system == null || value == null)
                return;

            var doc = uiDoc.Document;
            var errors = new List<Exception>();
            // The parameters the database defines are bound first, in their own transaction.
            if (CMApp.AssignDb != null)
            {
                // A bind failure is recorded, and the assignment still goes ahead.
                try { BindParameters(app, doc, CMApp.AssignDb); }
                catch (Exception ex) { errors.Add(ex); }
            }

            using (var t = new Transaction(doc, CMResources.TransactionName_AssignClassification))
            {
                t.Start();
                try
                {
                    List<Exception> setErrors;
                    if (doc.IsFamilyDocument)
                    {
                        // AssignBlankOnly goes to every apply call, so the manager's choice covers
                        // both the classification write and the COBie write.
                        _applyService.SetFamilyEntry(doc, system, value, CMApp.AssignBlankOnly, out setErrors);
                        errors.AddRange(setErrors);
                        if (CMApp.AssignCobie)
                        {
                            _applyService.SetFamilyCobie(doc, system, value, CMApp.AssignBlankOnly, out setErrors);
                            errors.AddRange(setErrors);
                        }
                    }
                    else
                    {
                        // The selection is read when the event runs, not when the request was
                        // made.
                        var selectionIds = uiDoc.Selection.GetElementIds().ToList();
                        _applyService.SetProjectEntry(doc, system, value, CMApp.AssignBlankOnly, selectionIds, out setErrors, out var noInstanceTypes);
                        errors.AddRange(setErrors);
                        // Types without instances become one warning listing one type per line,
                        // and they do not stop the commit.
                        if (noInstanceTypes.Any())
                            errors.Add(new Exception(string.Format(CMResources.Warning_NoInstanceTypes, string.Join(Environment.NewLine, noInstanceTypes))));
                        if (CMApp.AssignCobie)
                        {
                            _applyService.SetProjectCobie(doc, system, value, CMApp.AssignBlankOnly, selectionIds, out setErrors);
                            errors.AddRange(setErrors);
                        }
                    }
                    t.Commit();
                }
                catch (Exception ex)
                {
                    // Leaving the using block without Commit rolls the transaction back.
                    errors.Add(ex);
                }
            }

            // The tab is told of the value even when errors were collected or the transaction was
            // rolled back.
            CMApp.AssignDatabase?.NotifyAssigned(value);
            if (errors.Any())
                ServiceManagerStandardizedData.NotifyService.ShowErrors(null, errors);
        }

        private static void BindParameters(UIApplication app, Document doc, ClassificationDatabase db)
        {
            // The handler runs synchronously, so the async cache lookup and the file read are
            // waited on by blocking. The local copy of the workbook is resolved first and then
            // read.
            var localPath = ServiceManagerStandardizedData.LocalCacheService.GetLocalPathLocationAsync(db).GetAwaiter().GetResult();
            var file = ServiceManagerStandardizedData.ExcelFileService.ReadFile(localPath).GetAwaiter().GetResult();
            try
            {
                var groupService = new RevitParameterGroupService(new ListValueLocalizer());
                // The category set service is given every BuiltInCategory value.
                var categorySetService = new CategorySetService(doc, (BuiltInCategory[])Enum.GetValues(typeof(BuiltInCategory)));
                // The running application's version number is parsed as an integer and passed to
                // the shared parameter service.
                var sharedParameterService = new SharedParameterServiceSDTR(categorySetService, groupService, int.Parse(app.Application.VersionNumber), new RevitParameterTypeService());
                new ModelSetupService(new ParameterDataProvider(groupService), sharedParameterService, ServiceManagerStandardizedData.NotifyService).BindParametersFromDb(doc, file);
            }
            finally
            {
                // The workbook is closed whether binding succeeds or throws.
                file.Close();
            }
        }

        public string GetName()
        {
            // The event's name is the same text as the transaction name.
            return CMResources.TransactionName_AssignClassification;
        }
    }
}
