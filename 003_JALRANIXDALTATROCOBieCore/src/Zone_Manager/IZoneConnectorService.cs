/*
 * Declares the zone-manager operations: reading spaces, deriving zones and level groupings from
 * those spaces, turning highlighting or isolation on or off for the selected zones, spaces and
 * levels, and building a preview element for given spaces.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace JALRANIX.DALTATRO.COBie.Core.Zone_Manager
{
	public interface IZoneConnectorService
	{
		IEnumerable<SpaceData> GetSpaces();
		IEnumerable<LevelGrouping> GetLevelGroupings(IEnumerable<SpaceData> spaces,ObservableCollection<ZoneData> zones);
		IEnumerable<ZoneData> GetZones(IEnumerable<SpaceData> spaces);
		void HighlightChange(Boolean highlight, IEnumerable<ZoneData> selectedZones, IEnumerable<SpaceData> selectedSpaces, IEnumerable<LevelGrouping> selectedLevels);
		void IsolateChange(Boolean isolate, IEnumerable<ZoneData> selectedZones, IEnumerable<SpaceData> selectedSpaces, IEnumerable<LevelGrouping> selectedLevels);
		FrameworkElement GetModelPreview(IEnumerable<SpaceData> spaces);
	}
}
