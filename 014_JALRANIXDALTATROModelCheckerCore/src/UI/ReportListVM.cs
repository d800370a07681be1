/*
 * Drives a report list dialog that gathers report runs from three places: AVT report summaries
 * fetched for one model after a login, one report read from a chosen .avt file, and a local run
 * kept after an import. The constructor wires each command to a private handler, and when a model
 * id is present it starts a stored-login attempt that loads the summaries on success. The handlers
 * share the LoadingAvt, LoadingFeedback and AvtLoggedIn flags, and these together decide
 * ShowAvtLogin. Opening a report raises ShowReport and importing raises ImportReport for whoever
 * subscribes. Service failures inside the handlers are shown in a message box rather than
 * rethrown.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using Microsoft.Win32;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI;

/// <summary>
/// Closing goes through the DialogCloser base; CmdClose calls SendDialogClose with false.
/// </summary>
public class ReportListVM : DialogCloser
{
    public delegate void ShowReportDelegate(ReportRunVM run);
    public delegate void ImportReportDelegate(ReportRunVM run);

    /// <summary>
    /// Raised by Open, CmdOpenInNewWindow, CmdOpenNewWindowLocal and CmdOpenNewWindowFile; with no
    /// subscriber the invoke does nothing.
    /// </summary>
    public event ShowReportDelegate? ShowReport;
    /// <summary>
    /// Raised by both Import overloads, each with the run it should import.
    /// </summary>
    public event ImportReportDelegate? ImportReport;

    private JALRANIX.DALTATRO.ModelChecker.API.Services.IAvtReportService? _reportService;
    private JALRANIX.DALTATRO.ModelChecker.API.Services.IAvtAuthService? _authService;
    private readonly string? _modelId;

    private ReportRunVM? _localReportRun;
    public ReportRunVM? LocalReportRun
    {
        get => _localReportRun;
        set
        {
            // The early return on the same instance skips needless notifications; HasLocalReport
            // is notified too because it is derived from this property.
            if (_localReportRun == value) return;
            _localReportRun = value;
            OnPropertyChanged(nameof(LocalReportRun));
            OnPropertyChanged(nameof(HasLocalReport));
        }
    }

    private ReportRunVM? _fileReportRun;

    public ReportRunVM? FileReportRun
    {
        get => _fileReportRun;
        set
        {
            if (_fileReportRun == value) return;
            _fileReportRun = value;
            OnPropertyChanged(nameof(FileReportRun));
            OnPropertyChanged(nameof(HasFileReport));
        }
    }

    /// <summary>
    /// These have no backing fields, so they only refresh in bindings because the LocalReportRun
    /// and FileReportRun setters raise their names.
    /// </summary>
    public bool HasLocalReport => LocalReportRun != null;
    public bool HasFileReport => FileReportRun != null;


    public ObservableCollection<ReportSummaryItemVM> AvtSummaries { get; }

    private bool _loadingAvt;

    /// <summary>
    /// ShowAvtLogin depends on this flag, so the setter notifies it as well.
    /// </summary>
    public bool LoadingAvt
    {
        get => _loadingAvt;
        set
        {
            if (_loadingAvt == value)
                return;

            _loadingAvt = value;
            OnPropertyChanged(nameof(LoadingAvt));
            OnPropertyChanged(nameof(ShowAvtLogin));
        }
    }

    public bool AvtLoggedIn
    {
        get => _avtLoggedIn;
        set
        {
            if (_avtLoggedIn == value)
                return;

            _avtLoggedIn = value;
            OnPropertyChanged(nameof(AvtLoggedIn));
            OnPropertyChanged(nameof(ShowAvtLogin));
        }
    }

    /// <summary>
    /// With a null, empty or blank model id, no stored login is tried, the login prompt stays
    /// hidden and GetAvtReports fails on its guard.
    /// </summary>
    public bool AllowAvt => !string.IsNullOrWhiteSpace(_modelId);

    /// <summary>
    /// Example: with a model id, not logged in and not loading, this is true; during a stored login
    /// LoadingAvt is true, so it is false.
    /// </summary>
    public bool ShowAvtLogin => AllowAvt && !AvtLoggedIn && !LoadingAvt;

    /// <summary>
    /// Not set in the constructor, so it stays null until a handler first assigns it.
    /// </summary>
    private string _loadingFeedback;

    public string LoadingFeedback
    {
        get => _loadingFeedback;
        set
        {
            if (_loadingFeedback == value)
                return;
            _loadingFeedback = value;
            OnPropertyChanged(nameof(LoadingFeedback));
        }
    }

    public string DialogTitle => string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_MC_Short);

    public ICommand CmdOpenAvt { get; }

    public ICommand CmdImportAvt { get; }

    public ICommand CmdImportFile { get; }

    public ICommand CmdRefresh { get; }

    public ICommand CmdOpenNewWindowLocal { get; }

    public ICommand CmdOpenNewWindowFile { get; }

    public ICommand CmdOpenInNewWindow { get; }

    public ICommand CmdLogin { get; }

    public ICommand CmdClose { get; }

    public ICommand CmdOpenAvtFromFile { get; }


    /// <summary>
    /// Backing field for AvtLoggedIn, declared apart from that property.
    /// </summary>
    private bool _avtLoggedIn;

    public ReportListVM(JALRANIX.DALTATRO.ModelChecker.API.Services.IAvtAuthService authService, JALRANIX.DALTATRO.ModelChecker.API.Services.IAvtReportService reportService, string modelId)
    {
        this._authService = authService ?? throw new ArgumentNullException(nameof(authService));
        this._reportService = reportService ?? throw new ArgumentNullException(nameof(reportService));
        // The model id is not validated here; an empty one only turns off the AVT features through
        // AllowAvt.
        this._modelId = modelId;

        AvtSummaries = new ObservableCollection<ReportSummaryItemVM>();
        CmdLogin = new RelayCommand(parameter => Login());
        CmdClose = new RelayCommand(parameter => base.SendDialogClose(false));
        // The command parameter must be a ReportSummaryItemVM; any other value, null included,
        // throws before Open runs.
        CmdOpenAvt = new RelayCommand(parameter => {
            if (parameter is not ReportSummaryItemVM summary)
                throw new InvalidOperationException("Parameter was not a ReportSummaryItemVM");
            Open(summary);
        });
        CmdImportAvt = new RelayCommand(parameter => {
            if (parameter is not ReportSummaryItemVM summary)
                throw new InvalidOperationException("Parameter was not a ReportSummaryItemVM");
            Import(summary);
        });
        // The null-forgiving operator relies on the CanExecute check that FileReportRun is set.
        CmdImportFile = new RelayCommand(
            parameter => Import(FileReportRun!),
            p => FileReportRun != null);
        // A null parameter is ignored quietly. Otherwise the run must be a ReportRunVM, and if
        // nothing is active the first file result is made active before ShowReport is raised.
        CmdOpenInNewWindow = new RelayCommand(parameter => {
            if (parameter == null) return;
            if (parameter is not ReportRunVM reportRun)
                throw new InvalidOperationException("Parameter was not a ReportRunVM");
            if (reportRun.Run.ActiveResult == null && reportRun.Run.FileResults.Count > 0)
            {
                reportRun.Run.ActiveResult = reportRun.Run.FileResults[0];
            }
            ShowReport?.Invoke(reportRun);
        });

        // Same defaulting of the active result as CmdOpenInNewWindow, applied to LocalReportRun,
        // which Import sets.
        CmdOpenNewWindowLocal = new RelayCommand(
            parameter => {
                if (LocalReportRun is null)
                    return;
                if (LocalReportRun.Run.ActiveResult == null && LocalReportRun.Run.FileResults.Count > 0)
                {
                    LocalReportRun.Run.ActiveResult = LocalReportRun.Run.FileResults[0];
                }
                ShowReport?.Invoke(LocalReportRun);
            },
            p => LocalReportRun != null);

        CmdOpenNewWindowFile = new RelayCommand(
            parameter => {
                if (FileReportRun is null)
                    return;
                if (FileReportRun.Run.ActiveResult == null && FileReportRun.Run.FileResults.Count > 0)
                {
                    FileReportRun.Run.ActiveResult = FileReportRun.Run.FileResults[0];
                }
                ShowReport?.Invoke(FileReportRun);
            },
            p => FileReportRun != null);

        // Refreshing is only allowed once AvtLoggedIn is true.
        CmdRefresh = new RelayCommand(
            parameter => GetAvtReports(),
            parameter => AvtLoggedIn
        );

        CmdOpenAvtFromFile = new RelayCommand(
            parameter => OpenAvtFile()
        );

        // AttemptStoredLogin is async void, so the constructor returns before the stored login
        // completes.
        if (AllowAvt)
            AttemptStoredLogin();
    }

    /// <summary>
    /// On success LoadingAvt is not cleared here. GetAvtReports runs synchronously up to its first
    /// await, keeps the flag true, and clears it when the summaries arrive or the fetch fails.
    /// </summary>
    private async void Login()
    {
        LoadingAvt = true;
        LoadingFeedback = CommonResources.Label_AvtLogin;
        try
        {
            await _authService!.Login();
            GetAvtReports();
            AvtLoggedIn = true;
            LoadingFeedback = String.Empty;
        }
        catch (Exception ex)
        {
            // Resetting both flags makes ShowAvtLogin true again, as long as a model id exists, so
            // the user can retry.
            Common.Core.AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short
                , "There was an error logging in.", ex.Message,
                AutodeskMessagebox.AutodeskMessageboxImages.Error);
            LoadingAvt = false;
            AvtLoggedIn = false;
            LoadingFeedback = String.Empty;
        }
    }

    /// <summary>
    /// A false result leaves AvtLoggedIn false, so the login prompt appears. ConfigureAwait(true)
    /// resumes on the captured context before the flags and the list change.
    /// </summary>
    private async void AttemptStoredLogin()
    {
        try
        {
            LoadingAvt = true;
            LoadingFeedback = CommonResources.Label_AvtStoredLogin;
            var successful = await _authService!.AttemptStoredLogin().ConfigureAwait(true);
            LoadingAvt = false;
            LoadingFeedback = String.Empty;

            if (!successful)
                return;

            AvtLoggedIn = true;
            GetAvtReports();
        }
        catch (Exception ex)
        {
            Common.Core.AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short
                , "There was an error getting stored login.", ex.Message,
                AutodeskMessagebox.AutodeskMessageboxImages.Error);
            LoadingAvt = false;
            AvtLoggedIn = false;
            LoadingFeedback = String.Empty;
        }
    }

    /// <summary>
    /// The list is cleared before fetching, so after a failure it stays empty. Summaries are added
    /// only after the loading flags are reset.
    /// </summary>
    private async void GetAvtReports()
    {
        try
        {
            // Thrown inside the try, so an empty id ends up in the error message box and not
            // outside the method.
            if (string.IsNullOrWhiteSpace(_modelId))
                throw new InvalidOperationException("Can not get AVT models when model id is empty");

            AvtSummaries.Clear();
            LoadingAvt = true;
            LoadingFeedback = CommonResources.Label_AvtFetchingReports;

            var summaries = await _reportService!.GetReportSummariesAsync(_modelId).ConfigureAwait(true);

            LoadingAvt = false;
            LoadingFeedback = String.Empty;
            foreach (var summary in summaries)
            {
                AvtSummaries.Add(new ReportSummaryItemVM(summary));
            }
        }
        catch (Exception ex)
        {
            Common.Core.AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short
                , "There was an error getting AVT reports.", ex.Message,
                AutodeskMessagebox.AutodeskMessageboxImages.Error);
            LoadingAvt = false;
            LoadingFeedback = String.Empty;
        }
    }

    /// <summary>
    /// A null summary throws before the try and is not caught here. Any fetch failure, including a
    /// report that is not found, is shown in a message box.
    /// </summary>
    private async void Open(ReportSummaryItemVM summary)
    {
        if (summary is null)
            throw new ArgumentNullException(nameof(summary));

        try
        {
            var run = await FetchReport(summary).ConfigureAwait(true);
            ShowReport?.Invoke(run);
        }
        catch (System.Exception ex)
        {
            Common.Core.AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short
                , "There was an error opening the report", ex.Message,
                AutodeskMessagebox.AutodeskMessageboxImages.Error);
        }
    }

    /// <summary>
    /// The event is raised before LocalReportRun is set. Setting it enables CmdOpenNewWindowLocal
    /// and HasLocalReport for the same run.
    /// </summary>
    private async void Import(ReportSummaryItemVM summary)
    {
        if (summary is null)
            throw new ArgumentNullException(nameof(summary));

        try
        {
            var report = await FetchReport(summary).ConfigureAwait(true);
            
            ImportReport?.Invoke(report);
            LocalReportRun = report;
        }
        catch (System.Exception ex)
        {
            Common.Core.AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short
                , "There was an error importing the report", ex.Message,
                AutodeskMessagebox.AutodeskMessageboxImages.Error);
        }
    }

    /// <summary>
    /// Only raises the event; unlike the summary overload, it does not change LocalReportRun.
    /// </summary>
    private void Import(ReportRunVM report)
    {
        ImportReport?.Invoke(report);
    }

    /// <summary>
    /// Reads one .avt file picked by the user and stores it as FileReportRun, which enables the
    /// file commands.
    /// </summary>
    private async void OpenAvtFile()
    {
        var dialog = new OpenFileDialog()
        {
            AddExtension = true,
            Title = MCResources.DialogTitle_SelectAvtFile,
            CheckFileExists = true,
            DefaultExt = ".avt",
            DereferenceLinks = true,
            Filter = MCResources.FileDescription_AVT + " (*.avt)|*.avt",
            Multiselect = false
        };

        var result = dialog.ShowDialog();

        // ShowDialog returns bool?, so both false and null count as a cancel.
        if (result != true)
            return;

        try
        {
            // Awaited without ConfigureAwait, so it resumes on the default captured context before
            // FileReportRun is assigned.
            var run = await _reportService!.GetReportFromFile(dialog.FileName);
            if (run == null)
                throw new System.Exception("Failed to read report from file, report was null");

            // The run is wrapped with SharedData.AvtReportService and not with the _reportService
            // field.
            FileReportRun = new ReportRunVM(run, SharedData.AvtReportService);
        }
        catch (Exception ex)
        {
            Common.Core.AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short
                , "There was an error reading the report", ex.Message,
                AutodeskMessagebox.AutodeskMessageboxImages.Error);
        }
    }

    /// <summary>
    /// Shared by Open and Import. It validates the id, marks the summary as loading during the
    /// fetch, turns a null report into an exception, defaults the active result and wraps the run.
    /// Every exception goes to the caller.
    /// </summary>
    private async Task<ReportRunVM> FetchReport(ReportSummaryItemVM summary)
    {
        if (summary is null)
            throw new ArgumentNullException(nameof(summary));
        // The null-conditional chain also covers a missing ApiSummary or Summary, not just a
        // missing id.
        if (summary.ApiSummary?.Summary?.ReportId == null)
            throw new InvalidOperationException("Summary report ID was not set");

        // IsLoading is reset whether GetReportAsync returns or throws.
        summary.IsLoading = true;
        JALRANIX.DALTATRO.ModelChecker.API.DataModel.ReportRun run;
        try
        {
            run = await _reportService!.GetReportAsync(summary.ApiSummary.Summary.ReportId).ConfigureAwait(true);
        }
        finally
        {
            summary.IsLoading = false;
        }

        // Open and Import catch this and show it in their message boxes.
        if (run == null)
            throw new FileNotFoundException("Report was not found");

        // Set the active result
        if (run.ActiveResult == null && run.FileResults.Count > 0)
        {
            // Example: with three file results and none active, index 0 becomes active; with no
            // file results, ActiveResult stays null.
            run.ActiveResult = run.FileResults[0];
        }

        return new ReportRunVM(run, SharedData.AvtReportService);
    }
}
