/*
 * Declares how Revit families are set up from a view model and shared-parameter definition file,
 * starting from either a file path or an open Document, with errors returned through an out list.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.COBie.Revit.API {
  public interface IFamilySetupService {
    void SetupFamily(string famPath, FamilyProcessVM vm, DefinitionFile df, out List<string> errors);
    void SetupFamily(Document doc, FamilyProcessVM vm, DefinitionFile df, out List<string> errors);
    void CreateBackups(string baseFolder, IEnumerable<string> files);

    List<string> GetInvalidFiles(IEnumerable<string> files);
  }
}
