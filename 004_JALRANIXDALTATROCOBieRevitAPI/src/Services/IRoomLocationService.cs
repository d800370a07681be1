/*
 * Contract mapping a family instance to a list of rooms or spaces, guided by the given settings.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services {
  public interface IRoomLocationService {
    List<SpatialElement> GetRoomOrSpace(FamilyInstance fi, SettingManager settings);
  }
}
