/*
 * Runs a modal export dialog whose controls bind directly to an ExportSettings object, so edits in
 * the window land in that object. The Export handler checks the settings in a fixed order: a file
 * path is set, its folder exists or can be created, an append target exists, and the sheet counts
 * are non-zero. The first failing check shows a warning and returns, which leaves the window open
 * for correction. Passing every check sets DialogResult to true. Browse writes the chosen .xlsx
 * path back into the settings, and Cancel sets DialogResult to false.
 */
using JALRANIX.DALTATRO.Common.Core; // for allowing us to use our special message box
using JALRANIX.DALTATRO.Common.API.Localization;
using System;
using System.IO;
using System.Windows;

namespace JALRANIX.DALTATRO.COBie.Core.Export {
    /// <summary>
    /// Interaction logic for Wnd_Export.xaml
    /// </summary>
    public partial class Wnd_Export : Window {
        /// <summary>
        /// Shared by all handlers; they read the settings from it and may change FilePath,
        /// AppendExisting and CreateNew before the dialog closes.
        /// </summary>
        private readonly API.DataModel.ExportSettings _vm;

        public Wnd_Export(API.DataModel.ExportSettings vm) {
            InitializeComponent();

            _vm = vm;
            // Set after InitializeComponent so the XAML bindings resolve against the settings
            // object.
            DataContext = _vm;
        }

        // Export Button
        private void BtnExport_Click(object sender, RoutedEventArgs e) {
            // When exporting, we need a valid output file
            if (string.IsNullOrEmpty(_vm.FilePath)) {
                AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short,
                                        API.Localization.CobieResources.Warning_NoFileTitle,
                                        API.Localization.CobieResources.Warning_NoFile,
                                        AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return;
            }

            // Attempt to create all directories in file path
            try {
                // Returns null for a root such as "C:\" and an empty string for a bare name such
                // as "out.xlsx"; CreateDirectory("") throws, so both cases end in the invalid-path
                // warning below.
                string path = Path.GetDirectoryName(_vm.FilePath);
                if (!Directory.Exists(path)) {
                    // The throw expression turns a null directory into an exception, so the catch
                    // handles it like any other path failure.
                    Directory.CreateDirectory(path ?? throw new InvalidOperationException(
                    string.Format(CommonResources.Error_GetDirectoryFailed,
                                    _vm.FilePath)));
                }
            }
            catch {
                // Any exception from the path checks, including the formatted
                // InvalidOperationException, is replaced by this generic warning.
                AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short,
                                        API.Localization.CobieResources.Warning_InvalidPathTitle,
                                        API.Localization.CobieResources.Warning_InvalidPath,
                                        AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return;
            }

            // If appending to an existing file, make sure that it exists
            if (_vm.AppendExisting && !File.Exists(_vm.FilePath)) {
                AutodeskMessagebox.AutodeskMessageboxResults result = AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short,
                                                                                              CommonResources.Warning_InvalidFileTitle,
                                                                                              API.Localization.CobieResources.Warning_FileMissingAppendMode,
                                                                                              AutodeskMessagebox.AutodeskMessageboxImages.Question,
                                                                                              new() { AutodeskMessagebox.AutodeskMessageboxResults.Yes, AutodeskMessagebox.AutodeskMessageboxResults.No });
                // Yes switches the settings to create-new mode and lets validation continue with
                // the same path; No keeps the dialog open.
                if (result == AutodeskMessagebox.AutodeskMessageboxResults.Yes) {
                    _vm.AppendExisting = false;
                    _vm.CreateNew = true;
                }
                else {
                    return;
                }
            }

            // A heavily customized sheet configuration could have zero sheets
            if (_vm.TotalSheets == 0) {
                AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short,
                                        API.Localization.CobieResources.Warning_NoSheetsTitle,
                                        API.Localization.CobieResources.Warning_NoSheetsText,
                                        AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return;
            }

            // If the user chose only non-exportable sheets
            if (_vm.IndependentlyExportableSheets == 0) {
                AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short,
                                        API.Localization.CobieResources.Warning_DependentSheetsOnlyTitle,
                                        API.Localization.CobieResources.Warning_DependentSheetsOnlyText,
                                        AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return;
            }

            // Reaching here means every check passed, and the caller's ShowDialog returns true.
            DialogResult = true;
            Close();
        }

        // Cancel
        private void BtnCancel_Click(object sender, RoutedEventArgs e) {
            DialogResult = false;
            Close();
        }

        // File Select
        private void BtnBrowse_Click(object sender, RoutedEventArgs e) {
            // CheckFileExists is false so that new file names are accepted. The overwrite prompt
            // appears only in create-new mode, since append mode expects an existing file.
            Microsoft.Win32.SaveFileDialog dlg = new() {
                Title = API.Localization.CobieResources.Label_BrowseFileTitle,
                AddExtension = true,
                CheckFileExists = false,
                CheckPathExists = true,
                DefaultExt = ".xlsx",
                DereferenceLinks = true,
                Filter = "Excel Files (*.xlsx)|*.xlsx",
                OverwritePrompt = _vm.CreateNew
            };
            if (dlg.ShowDialog() != true)
                return;

            // In append mode a missing file needs confirmation. On Yes the mode flips to
            // create-new and the path is stored. On No the previously stored FilePath stays
            // unchanged.
            if (_vm.AppendExisting && !File.Exists(dlg.FileName)) {
                AutodeskMessagebox.AutodeskMessageboxResults result = AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short,
                                                                                              CommonResources.Warning_InvalidFileTitle,
                                                                                              API.Localization.CobieResources.Warning_FileMissingAppendMode,
                                                                                              AutodeskMessagebox.AutodeskMessageboxImages.Question,
                                                                                              new() { AutodeskMessagebox.AutodeskMessageboxResults.Yes, AutodeskMessagebox.AutodeskMessageboxResults.No });
                if (result == AutodeskMessagebox.AutodeskMessageboxResults.Yes) {
                    _vm.CreateNew = true;
                    _vm.AppendExisting = false;
                    _vm.FilePath = dlg.FileName;
                    return;
                }
            }
            else {
                // Reached in create-new mode, or in append mode when the chosen file already
                // exists.
                _vm.FilePath = dlg.FileName;
            }
        }
    }
}
