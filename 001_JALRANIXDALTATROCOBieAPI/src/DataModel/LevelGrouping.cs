using System.Collections.ObjectModel;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// The spaces of one level. The level id and the zones are taken as the caller passes them;
    /// nothing reads them back.
    /// </summary>
    public class LevelGrouping
    {
        public string Name { get; }
        public ObservableCollection<SpaceData> Spaces { get; } = new ObservableCollection<SpaceData>();

        public LevelGrouping(long levelId, string name, ObservableCollection<ZoneData> zones)
        {
            Name = name;
        }
    }
}
