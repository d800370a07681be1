/*
 * Holds the chosen shared parameter file and shows its path relative to a root folder. Each setter
 * re-applies the root to the current file when both are present, so the order in which file and
 * root are assigned does not matter. Browsing reads a file through the shared parameter service
 * and assigns it through the same setter.
 */
using System;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;

namespace JALRANIX.DALTATRO.Common.Core.ViewModel
{
    /// <summary>
    /// Wizard page choosing the shared parameter file a configuration uses.
    /// </summary>
    public class SelectSharedParameterFileVM : NotifyBase
    {
        private readonly ISharedParameterService _sharedParameterService;
        private SharedParameterFileData _sharedParameterFile;
        private string _relativePathRoot;

        public string Title { get; }
        public ICommand CmdBrowse { get; }
        /// <summary>
        /// Both paths are null while no file is chosen.
        /// </summary>
        public string FilePath => _sharedParameterFile?.FilePath;
        public string DisplayPath => _sharedParameterFile?.DisplayPath;

        public SharedParameterFileData SharedParameterFile
        {
            get => _sharedParameterFile;
            set
            {
                _sharedParameterFile = value;
                if (_sharedParameterFile != null && _relativePathRoot != null) { _sharedParameterFile.SetDisplayRootPath(_relativePathRoot); }
                OnPropertyChanged();
                OnPropertyChanged(nameof(FilePath));
                OnPropertyChanged(nameof(DisplayPath));
            }
        }

        /// <summary>
        /// The configuration's folder; the file path is shown relative to it.
        /// </summary>
        public string RelativePathRoot
        {
            get => _relativePathRoot;
            set
            {
                _relativePathRoot = value;
                // A null root is not pushed to the file, which keeps whatever display root it had
                // before.
                if (_sharedParameterFile != null && value != null) { _sharedParameterFile.SetDisplayRootPath(value); }
                OnPropertyChanged();
                OnPropertyChanged(nameof(DisplayPath));
            }
        }

        public SelectSharedParameterFileVM(ISharedParameterService sharedParameterService, string title)
        {
            _sharedParameterService = sharedParameterService ?? throw new ArgumentNullException(nameof(sharedParameterService));
            Title = title;
            CmdBrowse = new RelayCommand(_ => Browse());
        }

        private void Browse()
        {
            // Only existing .txt files can be picked.
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Shared parameters (*.txt)|*.txt", CheckFileExists = true };
            if (dialog.ShowDialog() != true) { return; }
            try
            {
                // Assigning through the property applies the root and re-notifies all three path
                // properties.
                SharedParameterFile = _sharedParameterService.GetSharedParameterData(dialog.FileName);
            }
            catch (Exception ex)
            {
                // On failure the page title heads the message, and the current file stays
                // selected.
                AutodeskMessagebox.Show(Title, CommonResources.Error_InvalidDirectoryOrSharedParameterFile, ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
            }
        }
    }
}
