using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// What the family setup fills, with which settings, and in which folder.
    /// </summary>
    public class FamilyProcessVM : NotifyBase
    {
        private string _path;

        public FieldsVM Fields { get; set; }
        public SettingManager Settings { get; set; }

        public string FamilyPath
        {
            get => _path;
            set
            {
                if (_path == value)
                    return;
                _path = value;
                OnPropertyChanged();
            }
        }
    }
}
