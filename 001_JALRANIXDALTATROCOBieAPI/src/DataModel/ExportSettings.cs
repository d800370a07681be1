using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// The choices of the export dialog: target file, links and the sheets to write. Every sheet
    /// is exported and a new file is created unless changed.
    /// </summary>
    public class ExportSettings : NotifyBase
    {
        private string _filePath;
        private bool _append;

        public string FilePath
        {
            get => _filePath;
            set
            {
                if (_filePath == value)
                    return;
                _filePath = value;
                OnPropertyChanged();
            }
        }

        public List<LinkSettings> Links { get; } = new List<LinkSettings>();

        public bool ExportContact { get; set; } = true;
        public bool ExportFacility { get; set; } = true;
        public bool ExportFloor { get; set; } = true;
        public bool ExportSpace { get; set; } = true;
        public bool ExportSystem { get; set; } = true;
        public bool ExportType { get; set; } = true;
        public bool ExportComponent { get; set; } = true;
        public bool ExportZone { get; set; } = true;
        public bool ExportAttribute { get; set; } = true;
        public bool ExportCoordinate { get; set; } = true;

        /// <summary>
        /// Attributes and coordinates belong to rows of the other sheets, so they cannot be
        /// exported on their own.
        /// </summary>
        public int IndependentlyExportableSheets => new[] { ExportContact, ExportFacility, ExportFloor, ExportSpace, ExportSystem, ExportType, ExportComponent, ExportZone }.Count(x => x);

        public int TotalSheets => IndependentlyExportableSheets + (ExportAttribute ? 1 : 0) + (ExportCoordinate ? 1 : 0);

        public bool AppendExisting
        {
            get => _append;
            set
            {
                if (_append == value)
                    return;
                _append = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(CreateNew));
            }
        }

        public bool CreateNew
        {
            get => !_append;
            set => AppendExisting = !value;
        }
    }
}
