/*
 * View model for the batch-check dialog. It keeps an observable list of model files, each with its
 * own link-check flag. Its commands add the current model, browse for more .rvt files, clear the
 * list after a Yes/No prompt, and turn link checking on or off for every file. The dialog is
 * closed through SendDialogClose, with true for run and false for cancel. Most commands can only
 * execute while the list holds at least one file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
    /// <summary>
    /// The debugger shows each instance by its CurrentFilePath.
    /// </summary>
    [DebuggerDisplay("{CurrentFilePath}")]
    public class BatchVM : DialogCloser
    {
        /// <summary>
        /// Files queued for the batch, in the order they were added. The Add commands skip a path
        /// already present, comparing strings exactly and case-sensitively.
        /// </summary>
        public ObservableCollection<FileCheckSetting> FileList { get; }
        public CheckSet CheckSet { get; set; }
        /// <summary>
        /// Path used by CmdAddCurrent. The constructor's currentFile argument only seeds FileList
        /// and does not set this property.
        /// </summary>
        public string CurrentFilePath { get; set; }
        public string DialogTitle => string.Format( CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_MC_Short);
        public ICommand CmdAddCurrent { get; }
        public ICommand CmdAdd { get; }
        public ICommand CmdClear { get; }
        public ICommand CmdAllLinks { get; }
        public ICommand CmdNoLinks { get; }
        public ICommand CmdRun { get; }
        public ICommand CmdCancel { get; }
        public ICommand CmdHelp { get; }
        /// <summary>
        /// Both arguments are optional, and a null or empty currentFile is skipped. preSelectFiles
        /// entries follow it without duplicate checks, so a path passed in both is listed twice.
        /// </summary>
        public BatchVM(string currentFile = null, List<string> preSelectFiles = null)
        {
            // The commands are created before FileList is assigned, which works because each
            // CanExecute lambda reads FileList only when it is evaluated. Add-current is disabled
            // once CurrentFilePath is already in the list.
            CmdAddCurrent = new RelayCommand( AddCurrent, args => FileList.FirstOrDefault(x => x.FilePath == CurrentFilePath) == null);
            CmdAdd = new RelayCommand(Add);
            CmdClear = new RelayCommand(Clear, args => FileList.Count > 0);
            CmdAllLinks = new RelayCommand(AllLinks, args => FileList.Count > 0);
            CmdNoLinks = new RelayCommand(NoLinks, args => FileList.Count > 0);
            CmdRun = new RelayCommand(Run, args => FileList.Count > 0);
            CmdCancel = new RelayCommand(Cancel);
            CmdHelp = new RelayCommand(Help);
            FileList = new ObservableCollection<FileCheckSetting>();
            if (!string.IsNullOrEmpty(currentFile))
            {
                FileList.Add(new FileCheckSetting(currentFile));
            }
            if (preSelectFiles == null) return;
            foreach (var filePath in preSelectFiles)
            {
                FileList.Add(new FileCheckSetting(filePath));
            }
        }

        private void AddCurrent(object args)
        {
            // Repeats the CanExecute test, so a direct call cannot add a duplicate.
            if (FileList.FirstOrDefault(x =>x.FilePath == CurrentFilePath) == null)
                FileList.Add(new FileCheckSetting(CurrentFilePath));
        }

        private void Add(object args)
        {
            // Multiselect lets several models be picked at once. CheckFileExists and
            // CheckPathExists make the dialog refuse paths that do not exist.
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                AddExtension = true,
                CheckFileExists = true,
                CheckPathExists = true,
                DefaultExt = ".rvt",
                DereferenceLinks = true,
                Filter = string.Format(MCResources.DefaultText_RevitProjectsFilter, "(*.rvt)|*.rvt"),
                Multiselect = true,
                Title = MCResources.Label_AddModelsTitle
            };

            var result = dlg.ShowDialog();

            // A cancelled or closed dialog yields false or null, and nothing is added.
            if (result != true) return;
            foreach (var path in dlg.FileNames)
            {
                if (FileList.FirstOrDefault(x => x.FilePath == path) == null)
                    FileList.Add(new FileCheckSetting(path));
            }
        }

        private void Clear(object args)
        {
            // The list is emptied only on a Yes answer; No leaves it unchanged.
            if (AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_RemoveAllFilesTitle, MCResources.Warning_RemoveAllFiles,
                    AutodeskMessagebox.AutodeskMessageboxImages.Warning,
                    new List<AutodeskMessagebox.AutodeskMessageboxResults> { AutodeskMessagebox.AutodeskMessageboxResults.Yes, AutodeskMessagebox.AutodeskMessageboxResults.No })
                == AutodeskMessagebox.AutodeskMessageboxResults.Yes)
                FileList.Clear();
        }

        /// <summary>
        /// Sets the link-check flag on every queued file; NoLinks below clears it the same way.
        /// </summary>
        private void AllLinks(object args)
        {
            foreach (var file in FileList)
            {
                file.CheckLinks = true;
            }
        }

        private void NoLinks(object args)
        {
            foreach (var file in FileList)
            {
                file.CheckLinks = false;
            }
        }

        private void Run(object args)
        {
            // Guard for direct calls. Through CmdRun the list is already non-empty, because its
            // CanExecute requires it.
            if (FileList.Count < 1)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_NoFilesSelectedTitle, MCResources.Warning_NoFilesSelected, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return;
            }
            // Closes the dialog with a true result; Cancel closes it with false.
            SendDialogClose(true);
        }

        private void Cancel(object args)
        {
            SendDialogClose(false);
        }

        private void Help(object args)
        {
            Common.Core.UIUtility.ShowHelp();

        }
    }
}
