/*
 * Holds one category's choice between placing components in rooms or in spaces. The three preset
 * options are fixed when the object is built. The editable AsRoom flag starts from the default
 * option and marks the object dirty only when its value actually changes. Clone copies the current
 * flag and dirty state, so an edit can be made on the copy.
 */
using JALRANIX.DALTATRO.Common.API;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// A category whose components are placed in rooms or in spaces, with the three preset
    /// choices for it.
    /// </summary>
    public class CategoryData : NotifyBase
    {
        private bool _asRoom;

        public string Name { get; }
        public long BicId { get; }
        public string BicName { get; }
        public RoomOptionTypes DefaultOption { get; }
        public RoomOptionTypes AllMepOption { get; }
        public RoomOptionTypes MepRunOption { get; }
        public bool IsDirty { get; set; }

        public bool AsRoom
        {
            get => _asRoom;
            set
            {
                if (_asRoom == value)
                    return;
                _asRoom = value;
                IsDirty = true;
                OnPropertyChanged();
            }
        }

        public CategoryData(string name, long bicId, string bicName, RoomOptionTypes defaultOption, RoomOptionTypes allMepOption, RoomOptionTypes mepRunOption)
        {
            Name = name;
            BicId = bicId;
            BicName = bicName;
            DefaultOption = defaultOption;
            AllMepOption = allMepOption;
            MepRunOption = mepRunOption;
            // AsRoom starts true only when the default option is Room. IsDirty stays false here
            // because the field is set directly, not through the property.
            _asRoom = defaultOption == RoomOptionTypes.Room;
        }

        public CategoryData Clone()
        {
            return new CategoryData(Name, BicId, BicName, DefaultOption, AllMepOption, MepRunOption) { _asRoom = _asRoom, IsDirty = IsDirty };
        }

        public override string ToString() => Name;
    }
}
