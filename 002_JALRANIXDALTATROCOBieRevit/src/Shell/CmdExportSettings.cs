/*
 * Writes the model's COBie data to an XML file the user picks. Execute checks the document, asks
 * for a path and calls Export, which saves whatever GetCurrentData returns. That is the XML stored
 * in the model if there is any; otherwise the contacts, settings and parameter map of the document
 * repository are serialized.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.COBie.API.Services.Implementation;
using JALRANIX.DALTATRO.COBie.Revit.API;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using Microsoft.Win32;
using System.Xml;

namespace JALRANIX.DALTATRO.COBie.Revit.Shell
{
    /// <summary>Writes the contacts, settings and parameter map of the model to one XML file.</summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdExportSettings : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var doc = commandData.Application.ActiveUIDocument.Document;
            if (!SharedRevit.ValidateDocument(doc)) return Result.Failed;

            var dlg = new SaveFileDialog { Filter = "XML (*.xml)|*.xml", DefaultExt = ".xml" };
            // ShowDialog returns a nullable bool, so a closed dialog (null) ends the command as
            // cancelled, the same as a false result, and nothing is written.
            if (dlg.ShowDialog() != true) return Result.Cancelled;
            Export(doc, dlg.FileName);
            return Result.Succeeded;
        }

        internal static void Export(Document doc, string path)
        {
            GetCurrentData(doc).Save(path);
        }

        /// <summary>
        /// The COBie data stored in the model; a model that stores none gives its defaults.
        /// </summary>
        internal static XmlDocument GetCurrentData(Document doc)
        {
            var data = new DataRepositoryExtensibleStorage(doc).GetSettingsData();
            // Stored XML is returned as it is read, without being serialized again.
            if (data != null) return data;
            var rep = UtilityRevit.GetDocumentRepository(doc);
            return new XmlSerializer(new BuiltInCategoryService(), new CategoryDataService(doc)).Serialize(rep.Contacts, rep.Settings, rep.ParameterMap);
        }
    }
}
