/*
 * Holds a zone's descriptive fields with the spaces and contact options assigned to it; Name calls
 * OnPropertyChanged only when its value differs, ID is fixed at construction, and both collections
 * are get-only, so only their contents change.
 */
using System.Collections.ObjectModel;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// A zone and the spaces it holds.
    /// </summary>
    public class ZoneData : NotifyBase
    {
        private string _name;

        public string Name
        {
            get => _name;
            set
            {
                if (_name == value)
                    return;
                _name = value;
                OnPropertyChanged();
            }
        }

        public string ID { get; }
        public string ExternalID { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public ObservableCollection<string> ContactOptions { get; } = new ObservableCollection<string>();
        public ObservableCollection<SpaceData> Spaces { get; } = new ObservableCollection<SpaceData>();

        public ZoneData(string name, string id)
        {
            // Setting the backing field directly means constructing a zone makes no
            // OnPropertyChanged call for Name.
            _name = name;
            ID = id;
        }
    }
}
