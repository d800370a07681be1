using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit.API.Services.Implementation
{
  /// <summary>
  /// Name and number synchronization service between Rooms and Areas.
  /// </summary>
  public class RoomAndAreaSyncService : IRoomAndAreaSyncService
  {
    private readonly Autodesk.Revit.DB.Document _doc;

    /// <summary>
    /// Name and number synchronization service constructor.
    /// </summary>
    /// <param name="doc">The Revit document.</param>
    /// <exception cref="ArgumentNullException">The document cannot be null.</exception>
    public RoomAndAreaSyncService(Autodesk.Revit.DB.Document doc)
    {
      _doc = doc ?? throw new ArgumentNullException(nameof(doc));
    }

    /// <inheritdoc/>
    public event ProgressChangedDelegate ProgressChanged;

    /// <inheritdoc/>
    public void SyncFromRoomsToAreas(
      IEnumerable<SpatialMapping> mappedElements,
      IEnumerable<ParameterSetting> otherParameters,
      bool blanksOnly,
      bool syncOtherParameters,
      out List<string> notSyncedParameters,
      out List<string> warnings)
    {
      // initialize out lists
      notSyncedParameters = new List<string>();
      warnings = new List<string>();

      // get mappings
      List<SpatialMapping> mappings = mappedElements.ToList();
      // Each synced pair advances progress by an equal share of 100; for 4 mappings that is 25 per
      // pair. With no mappings this is infinity, but the loop never runs.
      double progressWeight = 100.0 / mappings.Count();
      double currentProgress = 0.0;

      // report progress - initializing
      ProgressChanged?.Invoke(currentProgress, CommonResources.ProgressSteps_Initializing);

      // get parameters are bound to project on each current doc
      List<ParameterSetting> validParametersRooms = otherParameters.ToList();

      // foreach area, update its parameters
      foreach (SpatialMapping mapping in mappings)
      {
        // report progress - syncing
        ProgressChanged?.Invoke(currentProgress, string.Format(CMResources.ProgressSteps_Syncing, mapping.Room?.Name, mapping.Area?.Name));
        // Pairs missing a room or an area are skipped and do not advance progress, so progress may
        // end below 100.
        if (mapping.Room != null && mapping.Area != null)
        {
          // get current spatial elements
          Autodesk.Revit.DB.SpatialElement roomSE = (Autodesk.Revit.DB.SpatialElement)_doc.GetElement((mapping.Room.ElementId.CreateElementId()));
          Autodesk.Revit.DB.SpatialElement areaSE = (Autodesk.Revit.DB.SpatialElement)_doc.GetElement((mapping.Area.ElementId.CreateElementId()));

          // synchronize currentRoom with currentArea and save not synced parameters
          SyncSpatialElements(roomSE, areaSE, syncOtherParameters ? validParametersRooms : null, blanksOnly, out List<string> otherElementDataNotSynced, out List<string> warningsDataNotSynced);

          if (warningsDataNotSynced.Any())
          {
            warnings.AddRange(warningsDataNotSynced);
          }

          // Parameter names are collected once across all pairs, so a parameter failing on many
          // elements is reported once.
          List<string> alreadyNotSynced = notSyncedParameters;
          List<string> currentNotSync = otherElementDataNotSynced.Where(x => !alreadyNotSynced.Contains(x)).ToList();
          if (currentNotSync.Any())
          {
            notSyncedParameters.AddRange(currentNotSync);
          }

          // report progress
          currentProgress += progressWeight;
        }
      }
    }

    /// <inheritdoc/>
    public void SyncFromAreasToRooms(
      IEnumerable<SpatialMapping> mappedElements,
      IEnumerable<ParameterSetting> otherParameters,
      bool blanksOnly,
      bool syncOtherParameters,
      out List<string> notSyncedParameters,
      out List<string> warnings)
    {
      // initialize out lists 
      notSyncedParameters = new List<string>();
      warnings = new List<string>();

      // get mappings
      List<SpatialMapping> mappings = mappedElements.ToList();
      double progressWeight = 100.0 / mappings.Count();
      double currentProgress = 0.0;

      // report progress - initializing
      ProgressChanged?.Invoke(currentProgress, CommonResources.ProgressSteps_Initializing);

      // get parameters are bound to project on each current doc
      List<ParameterSetting> validParametersRooms = otherParameters.ToList();

      // foreach room, update its parameters
      foreach (SpatialMapping mapping in mappings)
      {
        // report progress - syncing
        ProgressChanged?.Invoke(currentProgress, string.Format(CMResources.ProgressSteps_Syncing, mapping.Area?.Name, mapping.Room?.Name));
        // Same rule as the room-to-area direction: incomplete pairs are skipped without advancing
        // progress.
        if (mapping.Room != null && mapping.Area != null)
        {
          // get current elements
          Autodesk.Revit.DB.SpatialElement roomSE = (Autodesk.Revit.DB.SpatialElement)_doc.GetElement((mapping.Room.ElementId.CreateElementId()));
          Autodesk.Revit.DB.SpatialElement areaSE = (Autodesk.Revit.DB.SpatialElement)_doc.GetElement((mapping.Area.ElementId.CreateElementId()));

          // synchronize currentArea with currentRoom and save not synced parameters
          SyncSpatialElements(areaSE, roomSE, syncOtherParameters ? validParametersRooms : null, blanksOnly, out List<string> otherElementDataNotSynced, out List<string> warningsDataNotSynced);

          if (warningsDataNotSynced.Any())
          {
            warnings.AddRange(warningsDataNotSynced);
          }

          List<string> alreadyNotSynced = notSyncedParameters;
          List<string> currentNotSync = otherElementDataNotSynced.Where(x => !alreadyNotSynced.Contains(x)).ToList();
          if (currentNotSync.Any())
          {
            notSyncedParameters.AddRange(currentNotSync);
          }

          // report progress
          currentProgress += progressWeight;
        }
      }
    }

    /// <summary>
    /// Copies name, number and, when given, other parameters from source to target. Failures on
    /// name or number become warnings instead of stopping the whole sync.
    /// </summary>
    private void SyncSpatialElements(
      Autodesk.Revit.DB.SpatialElement source,
      Autodesk.Revit.DB.SpatialElement target,
      IEnumerable<ParameterSetting> otherParameters,
      bool blanksOnly,
      out List<string> notSyncedParameters,
      out List<string> warnings)
    {
      if (source == null)
      {
        throw new ArgumentNullException(nameof(source));
      }

      if (target == null)
      {
        throw new ArgumentNullException(nameof(target));
      }

      // initialize out lists 
      notSyncedParameters = new List<string>();
      warnings = new List<string>();

      // update the Name
      if (!blanksOnly || string.IsNullOrEmpty(target.GetRealSpatialElementName()))
      {
        try
        {
          target.Name = source.GetRealSpatialElementName();
        }
        catch (Exception ex)
        {
          // The message states which kind, room or area, each side is, since either can be the
          // source.
          warnings.Add(string.Format(CMResources.Error_SyncFailed_Name, source is Autodesk.Revit.DB.Area ? CommonResources.Label_Area : CommonResources.Label_Room, source.Number, target is Autodesk.Revit.DB.Area ? CommonResources.Label_Area : CommonResources.Label_Room, target.Number, ex.Message));
        }
      }

      // update the number
      if (!blanksOnly || string.IsNullOrEmpty(target.Number))
      {
        try
        {
          target.Number = source.Number;
        }
        catch (Exception ex)
        {
          warnings.Add(string.Format(CMResources.Error_SyncFailed_Number, source is Autodesk.Revit.DB.Area ? CommonResources.Label_Area : CommonResources.Label_Room, source.Number, target is Autodesk.Revit.DB.Area ? CommonResources.Label_Area : CommonResources.Label_Room, target.Number, ex.Message));
        }
      }

      // update other parameters
      if (otherParameters == null)
      {
        return;
      }

      // Update the other parameters
      foreach (ParameterSetting otherParam in otherParameters)
      {
        Autodesk.Revit.DB.Parameter targetParam = target.get_Parameter(otherParam.Parameter.Id);

        // If the target does not have this parameter or if it is a read-only param
        // go on to the next other parameter
        if (targetParam == null || targetParam.IsReadOnly)
        {
          notSyncedParameters.Add(otherParam.Parameter.Name);
          continue;
        }

        // Set value if only parameters with no value should be updated
        if (blanksOnly && !string.IsNullOrEmpty(targetParam.GetParameterValue()))
        {
          continue;
        }

        // get source param
        Autodesk.Revit.DB.Parameter sourceParam = source.get_Parameter(otherParam.Parameter.Id);
        // The source lacking the parameter is also reported, because nothing can be copied.
        if (sourceParam == null)
        {
          notSyncedParameters.Add(otherParam.Parameter.Name);
          continue;
        }

        // set 
        targetParam.SetParameter(sourceParam.GetParameterValue());
      }
    }
  }
}
