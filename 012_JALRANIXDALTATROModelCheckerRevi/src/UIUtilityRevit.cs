using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Revit
{
    public static class UIUtilityRevit
    {
        /// <summary>
        /// Selects the element and zooms to it in the document's window. An id the document does not
        /// hold, such as one from a linked model, only shows a warning.
        /// </summary>
        public static void ShowElement(long id, Document doc)
        {
            Element elem = doc.GetElement(new ElementId(id));
            if (elem == null)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_ElementNotFoundTitle,
                    MCResources.Warning_ElementNotFound, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return;
            }

            try
            {
                UIDocument uiDoc = new UIDocument(doc);
                uiDoc.Selection.SetElementIds(new List<ElementId> { elem.Id });
                uiDoc.ShowElements(elem.Id);
            }
            catch (Exception ex)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_ShowFailed, ex.Message,
                    AutodeskMessagebox.AutodeskMessageboxImages.Warning);
            }
        }
    }
}
