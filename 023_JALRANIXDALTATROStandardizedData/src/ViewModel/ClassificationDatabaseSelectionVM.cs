/*
 * Lets the user start a new classification database file from scratch and makes it the current
 * selection of the owning setup view model. The command asks for an .xlsx save location and has
 * the classification database service create a default database at that path. It then loads that
 * database with GetDb and stores the result in SetupVM.SelectedBrowse. If creation throws, a
 * warning that includes the exception message is shown and the selection is left as it was.
 * Cancelling the dialog does nothing.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.StandardizedData.API;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.Services;
using Microsoft.Win32;
using System;
using System.Collections.Immutable;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

public class ClassificationDatabaseSelectionVM : NotifyBase
{
    public SetupVM SetupVM { get; }
    private readonly IClassificationDatabaseService _classificationDatabaseService;

    public string CommandTitle { get; }
    public ICommand CmdStartFromScratch { get; }
    /// <summary>
    /// All three arguments are required, and each null is rejected with an ArgumentNullException.
    /// CommandTitle is only stored and exposed as given.
    /// </summary>
    public ClassificationDatabaseSelectionVM(SetupVM setupVM, IClassificationDatabaseService classificationDatabaseService, string commandTitle)
    {        
        SetupVM = setupVM ?? throw new ArgumentNullException(nameof(setupVM));
        _classificationDatabaseService = classificationDatabaseService ?? throw new ArgumentNullException(nameof(classificationDatabaseService));
        CommandTitle = commandTitle ?? throw new ArgumentNullException(nameof(commandTitle));        

        // The command parameter is ignored, and every execution opens a fresh save dialog.
        CmdStartFromScratch = new RelayCommand(parameter => CreateScratch());                     
    }
    private void CreateScratch()
    {
        var saveFileDialog = new SaveFileDialog
        {
            AddExtension = true,
            CheckPathExists = true,            
            DefaultExt = ".xlsx",
            Filter = "Excel Files (*.xlsx)|*.xlsx",
            Title = CommonResources.Title_SaveLocation
        };
        // ShowDialog returns a nullable bool, so comparing with true treats both false (cancelled)
        // and null as no choice made.
        if (saveFileDialog.ShowDialog() == true)
        {
            var path = saveFileDialog.FileName;

            try
            {
                _classificationDatabaseService.CreateDefaultDB(path);
            }
            catch (Exception ex)
            {
                // The exception text is placed into the detail message, so the user sees why
                // creation failed.
                AutodeskMessagebox.Show(CommonResources.Application_Title_StD_Short,
                    CMResources.Warning_DefaultFailed_Main,
                    String.Format(CMResources.Warning_DefaultFailed_Detail, ex.Message),
                    default,
                    default,
                    AutodeskMessagebox.AutodeskMessageboxResults.No,
                    AutodeskMessagebox.AutodeskMessageboxResults.No);
                // Leaving here skips GetDb, so SelectedBrowse keeps its previous value.
                return;

            }

            // Runs only when the creation succeeded, so the chosen path is handed to GetDb.
            SetupVM.SelectedBrowse = _classificationDatabaseService.GetDb(path);

        }
    }
}
