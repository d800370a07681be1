/*
 * Backs an Excel export dialog. It proposes a default .xlsx path next to the checkset file, lets
 * the user pick another path through a save dialog, and closes with true once a location is set.
 * Cancel closes with false without any checks. Browse and Ok both read and write the single
 * ExportOptions instance, which the caller reads after the dialog closes.
 */
using System;
using System.IO;
using JALRANIX.DALTATRO.Common.API.Localization;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.Core;
using static JALRANIX.DALTATRO.Common.Core.AutodeskMessagebox;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.Common.API;
using Microsoft.Win32;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
	public class ExcelExportVM : DialogCloser
	{
		public ExportOptions Options { get; }

        public ICommand CmdBrowse { get; }

        public ICommand CmdOk { get; }

        public ICommand CmdCancel { get; }

		public string DialogTitle
		{
			get
			{
				return string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_MC_Short);
			}
		}

        public ExcelExportVM(ReportRun vm)
        {
            if (vm is null)
            {
                throw new ArgumentNullException(nameof(vm));
            }

            Options = new ExportOptions();

            CmdBrowse = new RelayCommand((args) =>
            {
                Browse();
            });

            CmdOk = new RelayCommand((args) =>
            {
                Ok();
            });

			CmdCancel = new RelayCommand((args) =>
			{
				SendDialogClose(false);
			});

            // With no checkset path, ExportLocation keeps whatever default ExportOptions gives it,
            // and Ok will then require the user to choose a path.
            if (string.IsNullOrEmpty(vm.CheckSet.FilePath))
            {
                return;// defaults
            }

            // Default to the checkset path, setup a sensible name.
            string folder = Path.GetDirectoryName(vm.CheckSet.FilePath);
            // A checkset whose folder no longer exists falls back to the user's Documents folder,
            // so the proposed path always points at a folder that exists.
            if (!Directory.Exists(folder))
            {
                folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }

            // For example, Site.xml yields "Site Results yyyy_MM_dd.xlsx", with the run date
            // filled in. Underscores keep separators such as slashes out of the file name.
            Options.ExportLocation = Path.Combine(folder, Path.GetFileNameWithoutExtension(vm.CheckSet.FilePath) + " Results " + vm.RunDate.ToString("yyyy_MM_dd") + ".xlsx");
        }

		private void Browse()
		{
            SaveFileDialog dlg = new()
            {
                AddExtension = true,
                CheckPathExists = true,
                DefaultExt = ".xlsx",
                Filter = MCResources.Label_DialogFilter_ExcelFiles,
                OverwritePrompt = true,
                Title = MCResources.Label_SaveExcelTitle,
            };

            if (!string.IsNullOrEmpty(Options.ExportLocation))
            {
                //This will set the initial directory and file name from the current export location.
                try
                {
                    string folder = System.IO.Path.GetDirectoryName(Options.ExportLocation);
                    if (!string.IsNullOrEmpty(folder))
                    {
                        dlg.InitialDirectory = folder;
                    }
                    // Only the bare name is pre-filled; AddExtension with DefaultExt puts .xlsx
                    // back when the user confirms.
                    dlg.FileName = System.IO.Path.GetFileNameWithoutExtension(Options.ExportLocation);
                }
                catch
                {
                }
            }

            if (dlg.ShowDialog() != true)// popup dialog and get the users response
            {
                return;//return if the user cancelled
            }

            // ExportLocation changes only when the user confirms; cancelling keeps the previous
            // path.
            Options.ExportLocation = dlg.FileName;
		}

		private void Ok()
		{
			// A missing location shows a warning and leaves the dialog open instead of closing it.
			if (string.IsNullOrEmpty(Options.ExportLocation))
			{
				Show(CommonResources.Application_Title_MC_Short,
					MCResources.Warning_ExportLocationRequiredTitle,
					MCResources.Warning_ExportLocationRequiredText,
					AutodeskMessageboxImages.ExclamationPointError,
					null,
					AutodeskMessageboxResults.Cancel,
					AutodeskMessageboxResults.Cancel);
				return;
			}

			SendDialogClose(true);
		}

	}
}
