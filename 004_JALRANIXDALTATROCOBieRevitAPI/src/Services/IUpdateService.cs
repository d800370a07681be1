/*
 * Contract for updating the model from field values, a parameter map and settings, given two
 * caller-supplied lists for parameter and category errors, with progress events.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services {
  public interface IUpdateService {
    event ProgressChangedDelegate ProgressChanged;

    void UpdateModel(FieldsVM fields,
                     ParameterMap parameterMap, SettingManager settings, List<string> parameterErrors, List<string> categoryErrors);

  }
}
