/*
 * Observable record of a single room or space: its number, name, ID, level ID, an outline-validity
 * flag and an expanded flag. Each setter returns early on an unchanged value and otherwise stores
 * it and raises a change notification; `IsRoom` and `IsSpace` are two views of one field.
 */
using JALRANIX.DALTATRO.Common.API;
using System;
using System.Diagnostics;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    [DebuggerDisplay("{Number} : {Name}")]
    public class SpaceData : NotifyBase
    {
        private string _number = String.Empty;
        private string _name = String.Empty;
        private string _id = String.Empty;
        /// <summary>
        /// One field backs both `IsRoom` and `IsSpace`; new items start as rooms.
        /// </summary>
        private bool _room = true;
        private bool _validOutline = true;
        private bool _expanded = true;
        /// <summary>
        /// Starts at -1 until a level ID is assigned.
        /// </summary>
        private long _lvlID = -1;

        public string Number
        {
            get => _number;
            set
            {
                if (_number == value)
                    return;
                _number = value;
                OnPropertyChanged();
            }
        }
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
        public string ID 
        {
            get => _id;
            set
            {
                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged();
            }
        }
        
        public bool IsRoom
        {
            get => _room;
            set
            {
                if (_room == value)
                    return;
                _room = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsSpace));
            }
        }

        public bool IsSpace
        {
            get => !_room;
            set
            {
                // Returns when already in the requested state: with `_room` false (a space),
                // assigning true gives `_room != true`, i.e. false != true, so nothing changes.
                // Both properties are notified after a real change.
                if (_room != value)
                    return;
                _room = !value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsRoom));
            }
        }
        
        public bool HasValidOutline
        {
            get => _validOutline;
            set
            {
                if (_validOutline == value)
                    return;
                _validOutline = value;
                OnPropertyChanged();
            }
        }
        public bool IsExpanded
        {
            get => _expanded;
            set
            {
                if (_expanded == value)
                    return;
                _expanded = value;
                OnPropertyChanged();
            }
        }

        public long LevelID
        {
            get => _lvlID;
            set
            {
                if (_lvlID == value)
                    return;
                _lvlID = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The parameters are name then number, the reverse of the order the debugger display
        /// shows. Both are assigned through the setters, so each raises a change notification.
        /// </summary>
        public SpaceData(string spName, string spNum)
        {
            Number = spNum;
            Name = spName;
        }
    }
}
