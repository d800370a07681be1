/*
 * Contract for setting the current export elements from an IdentifyVM and ParameterMap, returning
 * a SetActiveResult, with progress events.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services {
  public interface ISetExportElementsService {
    event ProgressChangedDelegate ProgressChanged;

    SetActiveResult SetCurrentElements(IdentifyVM vm, ParameterMap map);
  }
}
