/*
 * Helpers shared by the COBie commands in Revit. They check that a document has project
 * information before work starts, and select and zoom to elements given as numeric ids. They also
 * let the user pick a classification for a contact. The picker opens the standardized data manager
 * as a modal dialog showing a single tab, and writes the chosen entry back to the contact as "key
 * : description".
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Localization;
using JALRANIX.DALTATRO.COBie.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using DALTATRO.Common.RevitAPI;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core;
using JALRANIX.DALTATRO.StandardizedData.Core.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.UI;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using Document = Autodesk.Revit.DB.Document;

namespace JALRANIX.DALTATRO.COBie.Revit
{
	internal static class SharedRevit
	{
		/// <summary>
		/// Returns false and shows an error box when the document lacks ProjectInformation, so
		/// callers can stop early.
		/// </summary>
		public static bool ValidateDocument(Document doc)
		{
			if (doc.ProjectInformation != null)
			{
				return true;
			}

			AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short, CobieResources.Warning_DocumentInvalid, CobieResources.Warning_DocumentInvalid_Description, AutodeskMessagebox.AutodeskMessageboxImages.Error, null, AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.OK);
			return false;
		}

		public static void ShowElements(Document revitDoc, IEnumerable<long> ids)
		{
			try
			{
				var elementIds = new List<ElementId>();
				foreach (var id in ids)
				{
					var element = revitDoc.GetElement(RevitUtilities.CreateElementId(id));
					// A type id stands for all placed instances of that type. Those instances are
					// found in the type's category by matching their type id, so choosing a type
					// highlights its instances rather than the type itself.
					if (element is ElementType)
					{
						elementIds.AddRange(new FilteredElementCollector(revitDoc)
							.OfCategoryId(element.Category.Id)
							.WhereElementIsNotElementType()
							.Where(x => x.GetTypeId().GetIdNumericValue() == id)
							.Select(x => x.Id));
					}
					else
					{
						elementIds.Add(element.Id);
					}
				}
				// Selecting the ids first and then showing them both highlights the elements and
				// zooms the active view to them.
				var uidoc = new UIDocument(revitDoc);
				uidoc.Selection.SetElementIds(elementIds);
				uidoc.ShowElements(elementIds);
			}
			catch (Exception exp)
			{
				// Any failure in lookup or display is logged and reported in a message box rather
				// than thrown to the caller.
				SharedData.Log.AddLine($"Exception showing element from show elements:\r\n{exp}", "Exp", true);
				AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short, CobieResources.Warning_ShowFailed_MainText, CobieResources.Warning_ShowFailed_Description + Environment.NewLine + Environment.NewLine + exp.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error, null, AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.OK);
			}
		}

		public static void GetContactClassification(Contact contact, UIApplication app)
		{
			if (contact == null)
			{
				return;
			}

			var classificationResult = GetContactClassificationFromCM(app);
			// An empty result means the dialog was cancelled, so the contact's existing
			// classification is kept.
			if (!string.IsNullOrEmpty(classificationResult))
			{
				contact.Classification.Value = classificationResult;
			}
		}

		private static string GetContactClassificationFromCM(UIApplication uiApp)
		{
			var doc = uiApp.ActiveUIDocument.Document;
			var svc = ServiceManagerStandardizedData.ManagerService;
			var vm = svc.GetManager();
			vm.ShowCOBieOptions = false;
			vm.SingleApplyMode = true;
			vm.IsProjectDocument = !doc.IsFamilyDocument;
			// Expands every top-level entry and clears any earlier selection in each
			// classification system, so the dialog opens with nothing chosen.
			foreach (var system in vm.DBs.SelectMany(x => x.SystemGroups).SelectMany(x => x.ClassificationSystems))
			{
				foreach (var val in system.System.TopLevelEntries)
				{
					val.IsExpanded = true;
				}
				
				while (system.SelectedValue != null)
				{
					system.SelectedValue = null;
				}
			}

			vm.SetTabEnable(false, false, false, false, true, false);
			svc.UpdateTabSelection(vm);
			var wndManager = new Wnd_Manager(vm);
			// Owning the dialog by Revit's main window keeps it above Revit while it is modal.
			new WindowInteropHelper(wndManager).Owner = uiApp.MainWindowHandle;
			var result = wndManager.ShowDialog();
			// ShowDialog returns a nullable bool, so only an explicit true builds the text. For
			// example, key "A1" and description "Office" give "A1 : Office".
			var resultString = result == true ? vm.SelectedSystem.SelectedValue.Key + " : " + vm.SelectedSystem.SelectedValue.Description : string.Empty;
			// Puts back the two modes changed at the start.
			vm.ShowCOBieOptions = true;
			vm.SingleApplyMode = false;
			return resultString;
		}
	}
}
