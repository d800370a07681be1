/*
 * Contract for setting up a Revit Document, returning warnings and exposing a progress event.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services {
  public interface IModelSetupService {
    event ProgressChangedDelegate ProgressChanged;

    void SetupModel(Document doc, out List<string> warnings);
  }
}
