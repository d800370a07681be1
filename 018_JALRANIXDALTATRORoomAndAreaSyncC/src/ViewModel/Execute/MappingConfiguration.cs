/*
 * Wraps one room-to-area pairing for display in a list, giving names, numbers and levels for each
 * side, with placeholder text for a missing room or area name. It also holds a check flag that
 * raises change notification, and flags where the two sides differ.
 */
using System;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Localization;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Execute
{
    public class MappingConfiguration : NotifyBase
    {
        private bool _isChecked;

        public SpatialMapping Mapping { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// A mapping can be checked only when both a room and an area are present.
        /// </summary>
        public bool CanCheck => Mapping.Area != null && Mapping.Room != null;

        public string RoomName => Mapping.Room?.Name ?? RoomAndAreaSyncResources.Default_NoEquivalentRoom;

        public string RoomNumber => Mapping.Room?.Number;

        public string RoomLevel => Mapping.Room?.LevelName;

        public string AreaName => Mapping.Area?.Name ?? RoomAndAreaSyncResources.Default_NoEquivalentArea;

        public string AreaNumber => Mapping.Area?.Number;

        public string AreaLevel => Mapping.Area?.LevelName;

        /// <summary>
        /// Compares the displayed names, so a missing side is compared by its placeholder text
        /// rather than by null.
        /// </summary>
        public bool HasNameWarning => AreaName != RoomName;

        /// <summary>
        /// Numbers are compared raw, so a mapping with both numbers null gives no warning, while
        /// null against "101" does.
        /// </summary>
        public bool HasNumberWarning => AreaNumber != RoomNumber;

        public MappingConfiguration(SpatialMapping coreMapping)
        {
            Mapping = coreMapping ?? throw new ArgumentNullException(nameof(coreMapping));
        }
    }
}
