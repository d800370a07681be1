/*
 * Backs the summary page. It holds the chosen shared parameter file, the parameter settings, and
 * the statistics and warnings to display, and it exports the parameters to a text file. The lists
 * are created once and only their contents change. Export writes each setting's parameter through
 * the shared parameter service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.Core.ViewModel;
using JALRANIX.DALTATRO.SharedParameters.API.Localization;
using Microsoft.Win32;

namespace JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;

public class SummaryVM : NotifyBase
{
    private readonly ISharedParameterService _sharedParameterService;

    public SummaryVM(ISharedParameterService sharedParameterService)
    {
        _sharedParameterService = sharedParameterService ?? throw new ArgumentNullException(nameof(sharedParameterService));

        // The parameters and messages start empty, so the view can bind before anything fills
        // them.
        Parameters = new List<ParameterSetting>();
        Statistics = new List<string>();
        Warnings = new List<string>();

        CmdExportSharedParameters = new RelayCommand(parameter =>
        {
            ExportParameters();
        });
    }

    public SharedParameterFileData SharedParameterFile { get; set; }

    public List<string> Statistics { get; }

    public List<string> Warnings { get; }

    public List<ParameterSetting> Parameters { get; }

    /// <summary>
    /// Shows an error text in place of the path while no file is set.
    /// </summary>
    public string SharedParameterPath => SharedParameterFile?.FilePath ?? CommonResources.Error_SharedParametersPathNotSet;

    public ICommand CmdExportSharedParameters { get; }

    private void ExportParameters()
    {
        var saveFileDialog = new SaveFileDialog
        {
            CheckPathExists = true,
            AddExtension = true,
            Filter = "Text files(*.txt)|*.txt",
            Title = SharedParametersResources.Title_SaveSharedParameters,
            OverwritePrompt = true
        };

        var result = saveFileDialog.ShowDialog();
        // Cancelling or closing the dialog returns false or null, so nothing is written.
        if (result != true) return;

        try
        {
            _sharedParameterService.WriteSharedParameterFile(saveFileDialog.FileName, Parameters.Select(x => x.Parameter));
        }
        catch (Exception e)
        {
            // A failed write is shown with the exception text in an error message box instead of
            // escaping the command.
            AutodeskMessagebox.Show(CommonResources.Application_Title_SPTR_Short, SharedParametersResources.Error_SaveParametersFailed, e.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error, null, AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.OK);
        }
    }
}
