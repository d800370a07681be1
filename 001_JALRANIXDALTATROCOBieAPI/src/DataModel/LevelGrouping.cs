using System.Collections.ObjectModel;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// The spaces of one level, with the zones they can be assigned to.
    /// </summary>
    public class LevelGrouping
    {
        public long LevelId { get; }
        public string Name { get; }
        public ObservableCollection<ZoneData> Zones { get; }
        public ObservableCollection<SpaceData> Spaces { get; } = new ObservableCollection<SpaceData>();

        public LevelGrouping(long levelId, string name, ObservableCollection<ZoneData> zones)
        {
            LevelId = levelId;
            Name = name;
            Zones = zones;
        }
    }
}
