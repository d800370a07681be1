/*
 * Prepares a Revit model for room and area syncing from a RoomAndAreaSyncConfig, in two steps.
 * ValidateBoundParameters points the Revit application at the config's shared parameter file for a
 * while and binds any configured parameters not yet bound to the selected Rooms and Areas
 * categories. It then restores the earlier file. SetDefaults walks the areas and rooms the config
 * selects, through the spatial element service, and fills each parameter that has a configured
 * default but no value yet. Parameter definitions are matched in the shared parameter file by
 * GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;
using DALTATRO.Common.RevitAPI;
using DALTATRO.Common.RevitAPI.Services;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit.API.Services.Implementation
{
  public class ModelSetupService : IModelSetupService
  {
    private readonly Document _doc;
    /// <summary>
    /// Taken from the document in the constructor, and its SharedParametersFilename is
    /// application-wide, which is why ValidateBoundParameters writes the earlier name back.
    /// </summary>
    private readonly Autodesk.Revit.ApplicationServices.Application _revitApp;
    private readonly ISharedParameterBindingService _sharedParameterBindingService;
    private readonly ISpatialElementService _spatialElementService;

    /// <summary>
    /// Model setup service constructor.
    /// </summary>
    /// <param name="doc">The Revit document.</param>
    /// <param name="sharedParameterBindingService">The shared parameter binding service.</param>
    /// <param name="spatialElementService">The spatial element service.</param>
    /// <exception cref="ArgumentNullException">The sharedParameterBindingService cannot be null.</exception>
    public ModelSetupService(
      Document doc,
      ISharedParameterBindingService sharedParameterBindingService,
      ISpatialElementService spatialElementService)
    {
      _doc = doc ?? throw new ArgumentNullException(nameof(doc));
      _sharedParameterBindingService = sharedParameterBindingService ?? throw new ArgumentNullException(nameof(sharedParameterBindingService));
      _revitApp = doc.Application;
      _spatialElementService = spatialElementService ?? throw new ArgumentNullException(nameof(spatialElementService));
    }

    /// <inheritdoc/>
    public void ValidateBoundParameters(RoomAndAreaSyncConfig config)
    {
      // Checked before the application is touched, so a missing file leaves
      // SharedParametersFilename unchanged.
      if (config.SharedParameterFile == null)
      {
        throw new InvalidOperationException(CommonResources.Error_NoSharedParametersFile);
      }

      string oldFile = _revitApp.SharedParametersFilename;
      // oldFile is written back only at the end of the method, after the bound checks and any
      // binding have finished.
      _revitApp.SharedParametersFilename = config.SharedParameterFile.FilePath;
      DefinitionFile sharedParameterFile = _revitApp.OpenSharedParameterFile();

      // If neither ApplyToRooms nor ApplyToAreas is set, the set stays empty, and that empty set
      // is what gets checked and bound against.
      CategorySet categories = new CategorySet();
      if (config.ApplyToRooms)
      {
        categories.Insert(_doc.Settings.Categories[BuiltInCategory.OST_Rooms]);
      }

      if (config.ApplyToAreas)
      {
        categories.Insert(_doc.Settings.Categories[BuiltInCategory.OST_Areas]);
      }

      // ensure parameters are bound on current document configuration 
      List<ParameterSetting> parametersToBind = config.OtherParameters.Where(x => !_sharedParameterBindingService.ProjectHasBoundParameter(_doc, GetDefinition(sharedParameterFile, x.Parameter.Id), categories)).ToList();
      // Binding runs only when at least one configured parameter is missing, so a model that is
      // already set up needs no binding call.
      if (parametersToBind.Any())
      {
        _sharedParameterBindingService.BindToProjectWithUnifiedCategories(_doc, sharedParameterFile, parametersToBind, categories);
      }

      // reset shared parameter file
      _revitApp.SharedParametersFilename = oldFile;
      // Reopening after the filename is restored makes the application load the earlier file
      // again; the returned definition file is not needed here.
      _revitApp.OpenSharedParameterFile();
    }

    /// <inheritdoc/>
    public void SetDefaults(RoomAndAreaSyncConfig config)
    {
      // Only settings with a non-empty DefaultValue take part, and if there are none the method
      // returns before any elements are collected.
      List<ParameterSetting> parametersWithDefault = config.OtherParameters.Where(x => !string.IsNullOrEmpty(x.DefaultValue)).ToList();
      // parameters with default values 
      if (!parametersWithDefault.Any())
      {
        return;
      }

      // GetAreas(null) returns areas from every area scheme, and a category that is switched off
      // contributes an empty list.
      IEnumerable<SpatialElementData> areas = config.ApplyToAreas ? _spatialElementService.GetAreas(null) : new List<SpatialElementData>();
      IEnumerable<SpatialElementData> rooms = config.ApplyToRooms ? _spatialElementService.GetRooms() : new List<SpatialElementData>();
      // iterate all spatial elements
      foreach (SpatialElementData data in areas.Concat(rooms))
      {
        foreach (ParameterSetting setting in parametersWithDefault)
        {
          // set default value
          Element element = _doc.GetElement((data.ElementId.CreateElementId()));
          // The parameter is looked up by GUID. If it is not bound to the element, param is null
          // and the next line throws, so the parameters must already be bound, as
          // ValidateBoundParameters does.
          Parameter param = element.get_Parameter(setting.Parameter.Id);
          // Existing values are never overwritten; only a parameter with no value receives the
          // default.
          if (!param.HasValue)
          {
            param.SetParameter(setting.DefaultValue);
          }
        }
      }
    }

    /// <summary>
    /// Searches every group in the file and returns the first definition whose GUID matches, or
    /// null when none does. Definitions read from a shared parameter file are ExternalDefinition
    /// instances, which the Cast relies on.
    /// </summary>
    private Definition GetDefinition(DefinitionFile file, Guid id)
    {
      return file.Groups.SelectMany(x => x.Definitions)
        .Cast<ExternalDefinition>().FirstOrDefault(x => x.GUID == id);
    }
  }
}
