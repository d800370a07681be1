// Stand-in for the online validation-tool service, which can't be had: LocalAvtAuthService replaces the
// sign-in (IAvtAuthService) and LocalReportClient replaces the report server behind IReportClient, so the
// Model Checker's own AvtReportService runs unchanged. Reports are the *.json report files (AvtV1ReportDto,
// camelCase) of a local folder, served to the HTTP client over a loopback listener on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.ValidationTool.Client;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using Autodesk.ValidationTool.DataModel.V1.Requests;
using JALRANIX.DALTATRO.ModelChecker.API.Converters;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using Newtonsoft.Json;

namespace Avt.LocalService
{
    /// <summary>
    /// Sign-in stand-in: always signed in.
    /// </summary>
    public class LocalAvtAuthService : IAvtAuthService
    {
        public bool IsLoggedIn() => true;
        public Task Login() => Task.CompletedTask;
        public Task<bool> AttemptStoredLogin() => Task.FromResult(true);
    }

    /// <summary>
    /// Report server stand-in over a folder of report files; the folder comes from the setting
    /// (environment variable) DALTATRO_AVT_REPORTS, else %LOCALAPPDATA%\DALTATRO\AvtReports.
    /// </summary>
    public class LocalReportClient : IReportClient, IDisposable
    {
        private readonly string _folder;
        private HttpListener _listener;

        public LocalReportClient() : this(Environment.GetEnvironmentVariable("DALTATRO_AVT_REPORTS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DALTATRO", "AvtReports"))
        {
        }

        public LocalReportClient(string folder)
        {
            _folder = folder ?? throw new ArgumentNullException(nameof(folder));
        }

        public string BaseUrl { get; set; }
        public bool ReadResponseAsString { get; set; }

        /// <summary>
        /// One summary per report file; the report id is the file name.
        /// </summary>
        public Task<ICollection<AvtV1ItemReportSummaryDto>> ListItemReportHistoryAsync(string model = null, string paginationToken = null, int? limit = null, CancellationToken cancellationToken = default)
        {
            ICollection<AvtV1ItemReportSummaryDto> list = Directory.Exists(_folder)
                ? Directory.GetFiles(_folder, "*.json").Select(ToSummary).Where(x => x != null).ToList()
                : new List<AvtV1ItemReportSummaryDto>();
            return Task.FromResult(list);
        }

        public Task<ReportDownloadDto> GetFullReportAsync(string reportId, CancellationToken cancellationToken = default)
        {
            var file = Path.Combine(_folder, reportId + ".json");
            var url = File.Exists(file) ? BaseAddress() + Uri.EscapeDataString(reportId) + ".json" : null;
            return Task.FromResult(new ReportDownloadDto(reportId, Path.GetFileName(file), reportId, url));
        }

        public Task<ICollection<AvtV1ReportSummaryDto>> ListReportHistoryAsync(string model = null, string paginationToken = null, int? limit = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task<AvtV1ExportResultDto> ExportReportAsync(AvtV1ExportReportRequest body = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task<AvtV1ExportResultDto> GetExportDownloadStatusAsync(string id, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task DeleteReportAsync(string reportId, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task<AvtV1ReportDto> GetEmptyReportDtoAsync(CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public void Dispose() => _listener?.Close();

        private static AvtV1ItemReportSummaryDto ToSummary(string file)
        {
            try
            {
                // The sections' sub-items are read through the converters AvtReportService uses.
                var report = JsonConvert.DeserializeObject<AvtV1ReportDto>(File.ReadAllText(file),
                    new JsonConvStructureItem<ReportHeadingDto, IReportStructureItem>(), new JsonConvStructureItem<AvtV1ReportSectionDto, IReportStructureItem>(),
                    new JsonConvStructureItem<AvtV1ReportCheckDto, IReportStructureItem>());
                var id = Path.GetFileNameWithoutExtension(file);
                return new AvtV1ItemReportSummaryDto
                {
                    JobRunItemId = id,
                    Summary = new AvtV1ReportSummaryDto
                    {
                        ReportId = id, RunDate = report.RunDate, StartTime = report.StartTime, EndTime = report.EndTime,
                        Models = report.Models, DateDisplay = report.DateDisplay, JobName = report.JobName
                    }
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Starts the loopback listener on a free port the first time a report is asked for.
        /// </summary>
        private string BaseAddress()
        {
            if (_listener != null) return BaseUrl;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = $"http://127.0.0.1:{port}/";
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Task.Run(Serve);
            return BaseUrl;
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                var file = Path.Combine(_folder, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)));
                if (File.Exists(file))
                {
                    var bytes = File.ReadAllBytes(file);
                    context.Response.ContentType = "application/json";
                    await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }
    }
}
