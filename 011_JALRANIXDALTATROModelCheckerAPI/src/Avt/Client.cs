namespace JALRANIX.DALTATRO.ModelChecker.API.Avt {
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web;
    using Newtonsoft.Json;
    
    
    public interface IClient {

        string BaseUrl { get; set; }

        bool ReadResponseAsString { get; set; }

        Task<HttpRequestMessage> CreateHttpRequestMessageAsync(CancellationToken cancellationToken);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ICheckSetClient : IClient {
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CheckSet> CreateCheckSetFromFileAsync(string author = null, string description = null, string imageUrl = null, System.Collections.Generic.IEnumerable<FileParameter> formFiles = null, CancellationToken cancellationToken = default);

        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CheckSet> CreateCheckSetFromUrlAsync(CreateCheckSetRequest body = null, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a list of all checksets</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CheckSet>> ListCheckSetsAsync(bool? showPublic = null, CancellationToken cancellationToken = default);

        /// <returns>OK, set successfully deleted</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteCheckSetAsync(string id, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a checkset object</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CheckSet> GetCheckSetAsync(string id, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns the update checkset object</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CheckSet> UpdateCheckSetAsync(string id, EditCheckSetRequest body = null, CancellationToken cancellationToken = default);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ICustomerClient : IClient {
        /// <returns>OK - Returns a customer object</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Customer> CreateCustomerAsync(CreateCustomerRequest body = null, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a list of all cutsomers</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Customer>> ListCustomersAsync(CancellationToken cancellationToken = default);

        /// <returns>OK, user successfully deleted</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteCustomerAsync(string id, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a customer object</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Customer> GetCustomerAsync(string id, CancellationToken cancellationToken = default);

        /// <returns>No Content - Returns an empty 204</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateCustomerAsync(string id, EditCustomerRequest body = null, CancellationToken cancellationToken = default);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IFileClient : IClient {
        /// <returns>OK - Returns a list of top level directories, based on what the user has access to.</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Directory360>> ListTopLevelDirectoriesAsync(string hubId, string projectId, CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Directory360> GetDirectoryAsync(string projectId, string id, CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<File360>> GetFilesAsync(string projectId, System.Collections.Generic.IEnumerable<string> body = null, CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<File360> GetFileAsync(string projectId, string id, CancellationToken cancellationToken = default);

        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<JobFile>> ListRecentFilesAsync(CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a list of files and directories from the specified directory</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileAndDirectoryDto> ListFilesAsync(string projectId, string directoryId, bool? recursive = null, System.Collections.Generic.IEnumerable<string> fileExtensions = null, CancellationToken cancellationToken = default);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IJobClient : IClient {
        /// <returns>OK - Returns a list of all jobs</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Job>> GetJobsAsync(CancellationToken cancellationToken = default);

        /// <returns>OK, job successfully deleted</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteJobAsync(string id, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns updated Job</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Job> EditJobAsync(string id, EditJobRequest body = null, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns the Job</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Job> GetJobAsync(string id, CancellationToken cancellationToken = default);

        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<JobRun> GetJobRunAsync(string jobRunId, CancellationToken cancellationToken = default);

        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Job> CreateJobAsync(CreateJobRequest body = null, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a Job Run</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<JobRun> StartJobAsync(string jobId, CancellationToken cancellationToken = default);

        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task JobCallbackAsync(string accessKey = null, string id = null, object body = null, CancellationToken cancellationToken = default);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IReportClient : IClient {
        /// <returns>OK - Returns the report</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ReportSummaryDto>> ListReportHistoryAsync(string model = null, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns the report</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ItemReportSummaryDto>> ListItemReportHistoryAsync(string model = null, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns the report</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ReportDto> GetEmptyReportDtoAsync(CancellationToken cancellationToken = default);

        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ReportDownloadDto> GetFullReportAsync(string reportId, CancellationToken cancellationToken = default);

        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteReportAsync(string reportId, CancellationToken cancellationToken = default);

        /// <returns>Ok</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ExportResultDto> ExportReportAsync(ExportReportRequest body = null, CancellationToken cancellationToken = default);

        /// <returns>Ok</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ExportResultDto> GetExportDownloadStatusAsync(string id, CancellationToken cancellationToken = default);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IUsageClient : IClient {
        /// <returns>OK - Returns the usage summary object</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UsageSummary> GetUsageSummaryAsync(System.Collections.Generic.IEnumerable<string> customerIds = null, System.Collections.Generic.IEnumerable<string> userIds = null, System.Collections.Generic.IEnumerable<string> jobIds = null, System.DateTime? startTime = null, System.DateTime? endTime = null, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns details to download the csv</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<StartCsvDownloadResult> StartCsvDownloadAsync(CancellationToken cancellationToken = default);

        /// <returns>OK, details about the download</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UsageDownloadDto> GetCsvDownloadAsync(string id = null, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a paginated listing of the detailed usage, along with a pagination token for the next page.</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<DetailedUsage> GetDetailedUsageAsync(System.Collections.Generic.IEnumerable<string> filter_CustomerIds = null, System.Collections.Generic.IEnumerable<string> filter_UserIds = null, System.Collections.Generic.IEnumerable<string> filter_JobIds = null, System.DateTime? filter_StartTime = null, System.DateTime? filter_EndTime = null, UsageSortType? sort_SortType = null, bool? sort_Ascending = null, int? limit = null, string paginationToken = null, CancellationToken cancellationToken = default);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IWebhookClient : IClient {
        /// <returns>No Content - Returns an empty 204</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteUserWebhooksAsync(CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a list of all webhooks</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Webhook>> ListWebhooksAsync(WebhookEvent? eventType = null, string folderId = null, string region = null, string system = null, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a webhook object</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Webhook> CreateWebhookAsync(CreateWebhookRequest body = null, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a webhook object</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Webhook> GetWebhookAsync(string id, CancellationToken cancellationToken = default);

        /// <returns>No Content - Returns an empty 204</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteWebhookAsync(string id, CancellationToken cancellationToken = default);

        /// <returns>No Content - Returns an empty 204</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteUserWebhooksAdminAsync(string userId, CancellationToken cancellationToken = default);

        /// <returns>No Content - Returns an empty 204</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteWebhookAdminAsync(string userId, string id, CancellationToken cancellationToken = default);

        /// <returns>OK - Returns a list of all webhooks</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Webhook>> ListWebhooksAdminAsync(string userId, WebhookEvent? eventType = null, string folderId = null, string region = null, string system = null, CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="JALRANIX.DALTATRO.ModelChecker.API.Avt.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task WebhookCallbackAsync(WebhookBody body = null, CancellationToken cancellationToken = default);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum JobRunItemStatusType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Pending")]
        Pending = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"InProgress")]
        InProgress = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"Cancelled")]
        Cancelled = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"FailedLimitDataSize")]
        FailedLimitDataSize = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"FailedLimitProcessingTime")]
        FailedLimitProcessingTime = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"FailedDownload")]
        FailedDownload = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"FailedInstructions")]
        FailedInstructions = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"FailedUpload")]
        FailedUpload = 7,
        [System.Runtime.Serialization.EnumMember(Value = @"FailedUploadOptional")]
        FailedUploadOptional = 8,
        [System.Runtime.Serialization.EnumMember(Value = @"Success")]
        Success = 9,
        [System.Runtime.Serialization.EnumMember(Value = @"Error")]
        Error = 10,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum JobRunStatusType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Cancelled")]
        Cancelled = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"Scheduled")]
        Scheduled = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"Queued")]
        Queued = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"InProgress")]
        InProgress = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"PostProcessing")]
        PostProcessing = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"Success")]
        Success = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"Error")]
        Error = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"PartiallyCompleted")]
        PartiallyCompleted = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum ProjectType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"A360")]
        A360 = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"B360Team")]
        B360Team = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"B360Docs")]
        B360Docs = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"ACC")]
        ACC = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum ReportCheckResultType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"NotRun")]
        NotRun = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"Error")]
        Error = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"Fail")]
        Fail = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"Pass")]
        Pass = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"Report")]
        Report = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum ReportCheckType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Custom")]
        Custom = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"FileSize")]
        FileSize = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"UnusedElements")]
        UnusedElements = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"AreaSpaceSchemes")]
        AreaSpaceSchemes = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"VolumeComputations")]
        VolumeComputations = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"LineStyles")]
        LineStyles = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"ObjectStyles")]
        ObjectStyles = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"ProjectInformation")]
        ProjectInformation = 7,
        [System.Runtime.Serialization.EnumMember(Value = @"WarningCount")]
        WarningCount = 8,
        [System.Runtime.Serialization.EnumMember(Value = @"DesignOptions")]
        DesignOptions = 9,
        [System.Runtime.Serialization.EnumMember(Value = @"RasterImages")]
        RasterImages = 10,
        [System.Runtime.Serialization.EnumMember(Value = @"ViewsNotOnSheets")]
        ViewsNotOnSheets = 11,
        [System.Runtime.Serialization.EnumMember(Value = @"ViewsWithHiddenElements")]
        ViewsWithHiddenElements = 12,
        [System.Runtime.Serialization.EnumMember(Value = @"Worksets")]
        Worksets = 13,
        [System.Runtime.Serialization.EnumMember(Value = @"WorksetPlacement")]
        WorksetPlacement = 14,
        [System.Runtime.Serialization.EnumMember(Value = @"FileName")]
        FileName = 15,
        [System.Runtime.Serialization.EnumMember(Value = @"LinkedCad")]
        LinkedCad = 16,
        [System.Runtime.Serialization.EnumMember(Value = @"PinnedLinks")]
        PinnedLinks = 17,
        [System.Runtime.Serialization.EnumMember(Value = @"LinkMethod")]
        LinkMethod = 18,
        [System.Runtime.Serialization.EnumMember(Value = @"BrowserOrganization")]
        BrowserOrganization = 19,
        [System.Runtime.Serialization.EnumMember(Value = @"PhaseElements")]
        PhaseElements = 20,
        [System.Runtime.Serialization.EnumMember(Value = @"Keynotes")]
        Keynotes = 21,
        [System.Runtime.Serialization.EnumMember(Value = @"Legends")]
        Legends = 22,
        [System.Runtime.Serialization.EnumMember(Value = @"RevitVersion")]
        RevitVersion = 23,
        [System.Runtime.Serialization.EnumMember(Value = @"SharedParametersFile")]
        SharedParametersFile = 24,
        [System.Runtime.Serialization.EnumMember(Value = @"ProjectCoordinates")]
        ProjectCoordinates = 25,
        [System.Runtime.Serialization.EnumMember(Value = @"ImportedSkp")]
        ImportedSkp = 26,
        [System.Runtime.Serialization.EnumMember(Value = @"TenLargestFamilies")]
        TenLargestFamilies = 27,
    }
}
