/*
 * View model for the report-run dialog. It exposes the run and a set of commands that the view
 * binds to: copy the report to the clipboard as HTML, write HTML files into a chosen folder,
 * export to Excel through an options dialog, save an .avt file through the report service, close,
 * show help, and expand or collapse the active result. Requests from the view to show an element
 * come in through InvokeShow and go out through ShowElement. HTML export reads and writes
 * SharedData.HtmlExportLocation, so each HTML export starts in the folder the previous one used.
 * Errors are mostly shown in message boxes, not thrown.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
    public class ReportRunVM : DialogCloser
    {
        /// <summary>
        /// Used only by Avt to write the run to the chosen file. The constructor rejects null, so
        /// Avt never has to check it.
        /// </summary>
        private readonly IAvtReportService _reportService;

        /// <summary>
        /// Raised only through InvokeShow with the element id. Nothing happens when no handler is
        /// attached.
        /// </summary>
        public event ShowEvent ShowElement;
        public delegate void ShowEvent(long elemId);

        /// <summary>
        /// The run that every export and command reads. The constructor guarantees it is not null,
        /// but its ActiveResult may still be null.
        /// </summary>
        public ReportRun Run { get; }
        public string DialogTitle { get { return string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_MC_Short); } }

        public ICommand CmdClipboard { get; }
        public ICommand CmdHtml { get; }
        public ICommand CmdExcel { get; }
        public ICommand CmdAvt { get; }
        public ICommand CmdCancel { get; }
        public ICommand CmdHelp { get; }

        public ICommand CmdExpand { get; }
        public ICommand CmdCollapse { get; }

        public ReportRunVM(ReportRun run, IAvtReportService reportService)
        {
            // Both arguments are required, because the commands use them without checking for
            // null.
            Run = run ?? throw new ArgumentNullException(nameof(run));
            _reportService = reportService ?? throw new ArgumentNullException(nameof(reportService));

            // Every command except CmdCancel ignores the command parameter. CmdCancel passes it to
            // CloseDialog, which also ignores it.
            CmdClipboard = new RelayCommand(p => Clipboard());
            CmdHtml = new RelayCommand(p => Html());
            CmdExcel = new RelayCommand(p => Excel());
            CmdAvt = new RelayCommand(p => Avt());
            CmdCancel = new RelayCommand(CloseDialog);
            CmdHelp = new RelayCommand(p => Common.Core.UIUtility.ShowHelp());

            // Expand and collapse act only on the active result. The null-conditional call makes
            // both commands do nothing when no result is active.
            CmdExpand = new RelayCommand(p => Run.ActiveResult?.SetGlobalExpansion(true));
            CmdCollapse = new RelayCommand(p => Run.ActiveResult?.SetGlobalExpansion(false));
        }

        public void InvokeShow(long elemId)
        {
            ShowElement?.Invoke(elemId);
        }

        /// <summary>
        /// Copies the report to the clipboard. If the HTML exporter cannot be created, a warning is
        /// shown and the clipboard is left unchanged.
        /// </summary>
        private void Clipboard()
        {
            ReportExporterHtml exporter;
            try
            {
                exporter = new ReportExporterHtml();
            }

            catch (Exception exception)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_HtmlReadFailed, exception.Message, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return;
            }

            // Builds the report text from the whole run, passing null as the second argument.
            string htmlText = exporter.GetReportText(Run, null);
            // Wraps the markup in the clipboard HTML format so that HTML-aware targets can paste
            // it.
            string htmlClipboard = exporter.ClipboardHTML(htmlText);
            System.Windows.DataObject clipboardData = new System.Windows.DataObject();
            clipboardData.SetText(htmlClipboard, System.Windows.TextDataFormat.Html);
            // The same markup is also stored as plain text, so targets without HTML support still
            // receive something.
            clipboardData.SetText(htmlText);
            // Replaces the current clipboard contents with both formats at once.
            System.Windows.Clipboard.SetDataObject(clipboardData);

            AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Info_ReportCopiedTitle, MCResources.Info_ReportCopiedText, AutodeskMessagebox.AutodeskMessageboxImages.None);
        }

        /// <summary>
        /// The exporter is created before the folder dialog opens. If creation fails, the user is
        /// warned before choosing anything.
        /// </summary>
        private void Html()
        {
            ReportExporterHtml exporter;
            try
            {
                exporter = new ReportExporterHtml();
            }
            catch (Exception ex)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_HtmlReadFailed, ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return;
            }

            FolderBrowserDialog selDlg = new FolderBrowserDialog
            {
                Description = MCResources.Label_HtmlFolderTitle,
                ShowNewFolderButton = true
            };

            // The dialog starts in the remembered folder if it is set and still exists. Otherwise
            // it starts in the folder of the active result's file, or at an empty path when there
            // is none. An exception, such as an invalid path, is only logged, and the dialog opens
            // with its default.
            try { selDlg.SelectedPath = (string.IsNullOrWhiteSpace(SharedData.HtmlExportLocation) || !Directory.Exists(SharedData.HtmlExportLocation)) ? Path.GetDirectoryName(Run.ActiveResult?.RevitFile) ?? string.Empty : SharedData.HtmlExportLocation; }
            catch (Exception ex) { SharedData.Log.AddLine(string.Format(MCResources.Error_SetSelectedPathFailed, ex), true, nameof(Html)); }

            if (selDlg.ShowDialog() != DialogResult.OK) return;

            // A path that does not exist is created here. A blank path is turned into an exception
            // so that both cases end with the same directory-failed error and an early return.
            if (!Directory.Exists(selDlg.SelectedPath))
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(selDlg.SelectedPath)) throw new Exception("Selected Path is Empty");
                    Directory.CreateDirectory(selDlg.SelectedPath);
                }
                catch (Exception exception)
                {
                    AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_HtmlCreateDirectoryFailed, exception.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
                    return;
                }
            }

            // The folder is stored only after it is known to exist.
            SharedData.HtmlExportLocation = selDlg.SelectedPath;

            // Builds the expected output name for each file result as the folder plus the file
            // name without its extension plus ".html". For example, folder C:\Out and a result
            // file D:\Models\Tower.ext give C:\Out\Tower.html. Only names that already exist are
            // collected.
            List<string> overlaps = Run.FileResults
                .Where(x => File.Exists(Path.Combine(selDlg.SelectedPath, Path.GetFileNameWithoutExtension(x.RevitFile) + ".html")))
                .Select(x => Path.Combine(selDlg.SelectedPath, Path.GetFileNameWithoutExtension(x.RevitFile) + ".html")).ToList();
            if (overlaps.Count > 0)
            {
                // Any answer other than true cancels before anything is written.
                Dlg_Overwrite dlg = new Dlg_Overwrite(overlaps);
                if (dlg.ShowDialog() != true) return;
            }

            // A failed export is reported but does not return. The open step below still runs and
            // opens a file only if one exists.
            try { exporter.Export(Run, new ExportOptions() { ExportLocation = selDlg.SelectedPath, ExportLists = true }); }
            catch (Exception exception)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, string.Format(MCResources.Warning_SaveFailed, selDlg.SelectedPath), exception.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
            }

            // Only the active result's page is opened. With no active result, the user is told the
            // report cannot be opened.
            if (Run.ActiveResult == null)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_OpenReportFailed, MCResources.Warning_OpenReportFailed_Detail, AutodeskMessagebox.AutodeskMessageboxImages.None);
                return;
            }
            string fileName = Path.Combine(selDlg.SelectedPath, Path.GetFileNameWithoutExtension(Run.ActiveResult.RevitFile) + ".html");
            // The file may be missing after a failed export, so nothing is started in that case.
            if (!File.Exists(fileName)) return;
            Common.Core.Utility.TryStartExternalLink(fileName);
        }

        /// <summary>
        /// Exporting from a check set whose file format is not current needs confirmation. Cancel
        /// stops the export; OK continues.
        /// </summary>
        private void Excel()
        {
            if (!Run.CheckSet.FileFormatIsCurrent)
            {
                if (AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_OldVersionTitle, MCResources.Warning_OldVersionText, AutodeskMessagebox.AutodeskMessageboxImages.Warning, new List<AutodeskMessagebox.AutodeskMessageboxResults>() { AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.Cancel }) == AutodeskMessagebox.AutodeskMessageboxResults.Cancel)
                {
                    return;
                }
            }

            // The options object is shared by the dialog and the exporter. The dialog edits
            // xvm.Options, and the exporter then reads them.
            ExcelExportVM xvm = new ExcelExportVM(Run);

            Dlg_ExcelExportOptions options = new Dlg_ExcelExportOptions(xvm);
            if (options.ShowDialog() != true) return;

            // An export failure shows the error and returns, so the user is not offered a file to
            // open.
            try { new ReportExporterExcel().Export(Run, xvm.Options); }
            catch (Exception ex)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, CommonResources.Warning_FailedTitle, string.Format(MCResources.Warning_ExportFailedText, ex.Message), AutodeskMessagebox.AutodeskMessageboxImages.Error);
                return;
            }

            // The offer to open is made only when the export location names an existing file.
            if (!string.IsNullOrEmpty(xvm.Options.ExportLocation) && File.Exists(xvm.Options.ExportLocation))
            {
                if (AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Info_OpenExportTitle, MCResources.Info_OpenExportText, AutodeskMessagebox.AutodeskMessageboxImages.Question, new List<AutodeskMessagebox.AutodeskMessageboxResults>() { AutodeskMessagebox.AutodeskMessageboxResults.Yes, AutodeskMessagebox.AutodeskMessageboxResults.No }) == AutodeskMessagebox.AutodeskMessageboxResults.Yes)
                {
                    // UseShellExecute lets the operating system open the file with its associated
                    // application.
                    var processInfo = new System.Diagnostics.ProcessStartInfo(xvm.Options.ExportLocation) { UseShellExecute = true };
                    try { System.Diagnostics.Process.Start(processInfo); }
                    catch (Exception exception) { AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, CommonResources.Warning_FailedTitle, string.Format(MCResources.Warning_ExcelOpenFailed, exception.Message), AutodeskMessagebox.AutodeskMessageboxImages.None); }
                }
            }
        }

        /// <summary>
        /// Saves the run as an .avt file. It uses the same old-format confirmation as Excel.
        /// </summary>
        private void Avt()
        {
            if (!Run.CheckSet.FileFormatIsCurrent)
            {
                if (AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_OldVersionTitle, MCResources.Warning_OldVersionText, AutodeskMessagebox.AutodeskMessageboxImages.Warning, new List<AutodeskMessagebox.AutodeskMessageboxResults>() { AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.Cancel }) == AutodeskMessagebox.AutodeskMessageboxResults.Cancel)
                {
                    return;
                }
            }

            // Configure save file dialog box
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog()
            {
                AddExtension = true,
                CheckPathExists = true,
                DefaultExt = ".avt",
                Filter = MCResources.Label_DialogFilter_AvtFiles,
                OverwritePrompt = true,
                Title = MCResources.Label_SaveAvtTitle
            };

            // Show save file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result != true) return;

            // The dialog's overwrite prompt has already confirmed the replacement. Deleting and
            // saving share one try block, so a failure in either shows the same export-failed
            // message.
            try
            {
                if (File.Exists(dlg.FileName)) File.Delete(dlg.FileName);
                _reportService.SaveReport(Run, dlg.FileName);
            }
            catch (Exception exception)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, CommonResources.Warning_FailedTitle, string.Format(MCResources.Warning_ExportFailedText, exception.Message), AutodeskMessagebox.AutodeskMessageboxImages.Error);
            }
        }

        /// <summary>
        /// The parameter from CmdCancel is ignored. SendDialogClose comes from the DialogCloser
        /// base class.
        /// </summary>
        void CloseDialog(object p) { SendDialogClose(); }
    }
}
