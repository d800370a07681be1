using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    /// <summary>
    /// Where a report is exported to, and whether element lists go with it.
    /// </summary>
    public class ExportOptions
    {
        public string ExportLocation { get; set; }
        public bool ExportLists { get; set; }
    }

    /// <summary>
    /// A model file to check, and whether its links are checked too.
    /// </summary>
    public class FileCheckSetting : NotifyBase
    {
        private string _filePath;
        private bool _checkLinks;

        public FileCheckSetting(string filePath)
        {
            _filePath = filePath;
        }

        public string FilePath { get => _filePath; set { _filePath = value; OnPropertyChanged(); } }
        public bool CheckLinks { get => _checkLinks; set { _checkLinks = value; OnPropertyChanged(); } }
    }

    /// <summary>
    /// A prebuilt check type offered for adding to a set.
    /// </summary>
    public class PrebuiltCheck
    {
        public PrebuiltCheck(Enums.CheckTypes checkType)
        {
            CheckType = checkType;
        }

        public Enums.CheckTypes CheckType { get; }
        public string CheckTitle => CheckType.GetPrebuiltTitle();
    }
}
