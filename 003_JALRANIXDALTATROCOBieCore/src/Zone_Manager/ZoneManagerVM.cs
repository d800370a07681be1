using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Services;
using JALRANIX.DALTATRO.Common.API;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;

namespace JALRANIX.DALTATRO.COBie.Core.Zone_Manager
{
	/// <summary>
	/// The zones and spaces of a model (read through the connector by the caller), stored in the
	/// data repository in the form the connector reads back.
	/// </summary>
	public class ZoneManagerVM : NotifyBase
	{
		private readonly IDataRepository _repository;
		private readonly List<string> _contactOptions;
		private ZoneData _selectedZone;

		public List<SpaceData> Spaces { get; }
		public ObservableCollection<ZoneData> Zones { get; }
		/// <summary>
		/// The spaces grouped by level over Zones, as the connector groups them.
		/// </summary>
		public List<LevelGrouping> Levels { get; set; }
		public List<SpaceData> SelectedSpaces { get; } = new List<SpaceData>();

		public ZoneData SelectedZone
		{
			get => _selectedZone;
			set
			{
				if (_selectedZone == value)
					return;
				_selectedZone = value;
				OnPropertyChanged();
			}
		}

		public ZoneManagerVM(IDataRepository repository, IEnumerable<SpaceData> spaces, IEnumerable<ZoneData> zones, IEnumerable<string> contactOptions)
		{
			_repository = repository ?? throw new ArgumentNullException(nameof(repository));
			_contactOptions = contactOptions.ToList();
			Spaces = spaces.ToList();
			Zones = new ObservableCollection<ZoneData>(zones);
		}

		public ZoneData CreateZone(string name)
		{
			var zone = new ZoneData(name, Guid.NewGuid().ToString()) { CreatedOn = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") };
			_contactOptions.ForEach(zone.ContactOptions.Add);
			Zones.Add(zone);
			SelectedZone = zone;
			return zone;
		}

		public void DeleteZone(ZoneData zone)
		{
			Zones.Remove(zone);
			if (SelectedZone == zone)
				SelectedZone = Zones.FirstOrDefault();
		}

		/// <summary>
		/// A space already in the zone is not added twice.
		/// </summary>
		public void AssignSpaces(ZoneData zone, IEnumerable<SpaceData> spaces)
		{
			foreach (var sd in spaces.Where(x => !zone.Spaces.Contains(x)).ToList())
				zone.Spaces.Add(sd);
		}

		public void RemoveSpaces(ZoneData zone, IEnumerable<SpaceData> spaces)
		{
			foreach (var sd in spaces.ToList())
				zone.Spaces.Remove(sd);
		}

		/// <summary>
		/// Stores every zone as &lt;Zone Name ID ExternalID Category Description CreatedBy CreatedOn&gt; with one
		/// &lt;Space ID="uniqueId"/&gt; per space.
		/// </summary>
		public void Save()
		{
			var xd = new XmlDocument();
			var root = xd.AppendChild(xd.CreateElement("Zones"));
			foreach (var zone in Zones)
			{
				var ndZone = (XmlElement)root.AppendChild(xd.CreateElement("Zone"));
				ndZone.SetAttribute("Name", zone.Name ?? string.Empty);
				ndZone.SetAttribute("ID", zone.ID ?? string.Empty);
				ndZone.SetAttribute("ExternalID", zone.ExternalID ?? string.Empty);
				ndZone.SetAttribute("Category", zone.Category ?? string.Empty);
				ndZone.SetAttribute("Description", zone.Description ?? string.Empty);
				ndZone.SetAttribute("CreatedBy", zone.CreatedBy ?? string.Empty);
				ndZone.SetAttribute("CreatedOn", zone.CreatedOn ?? string.Empty);
				foreach (var sd in zone.Spaces)
					((XmlElement)ndZone.AppendChild(xd.CreateElement("Space"))).SetAttribute("ID", sd.ID);
			}
			_repository.SaveZoneData(xd);
		}
	}
}
