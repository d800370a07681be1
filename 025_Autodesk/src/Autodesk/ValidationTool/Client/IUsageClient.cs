using System;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Autodesk.BIT.Common.DataModel.V1;
using Autodesk.BIT.Common.DataModel.V1.Dto;
using Autodesk.BIT.Common.DataModel.V1.Dto.Usage;
using Autodesk.BIT.Common.DataModel.V1.Model.Usage;
using Autodesk.ValidationTool.DataModel.V1.Model.Usage;
using RD.Data.Common;

namespace Autodesk.ValidationTool.Client
{

    [GeneratedCode("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IUsageClient : IClient
    {
        /// <summary>Gets the user usage summary.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UsageSummary> GetUsageSummaryAsync(bool? includeRuns = null, int? limit = null, string paginationToken = null, IEnumerable<string> filter_CustomerIds = null, IEnumerable<string> filter_UserIds = null, IEnumerable<string> filter_JobIds = null, DateTimeOffset? filter_StartTime = null, DateTimeOffset? filter_EndTime = null, UsageSortType? sort_SortType = null, bool? sort_Ascending = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Requests the generation of a detailed usage csv report.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<StartCsvDownloadResult> StartCsvDownloadAsync(IEnumerable<string> filter_CustomerIds = null, IEnumerable<string> filter_UserIds = null, IEnumerable<string> filter_JobIds = null, DateTimeOffset? filter_StartTime = null, DateTimeOffset? filter_EndTime = null, UsageSortType? sort_SortType = null, bool? sort_Ascending = null, CancellationToken cancellationToken = default);

        /// <summary>Gets a detailed usage csv report, which is a URL that can be used to download a file that contains a CSV report of the user usage.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<DownloadDto> GetCsvDownloadAsync(string id = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>DEPRECATED: Use `GET /usage/summary` instead. Gets the user detailed usage.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<DetailedUsage> GetDetailedUsageAsync(int? limit = null, string paginationToken = null, System.Collections.Generic.IEnumerable<string> filter_CustomerIds = null, System.Collections.Generic.IEnumerable<string> filter_UserIds = null, System.Collections.Generic.IEnumerable<string> filter_JobIds = null, System.DateTimeOffset? filter_StartTime = null, System.DateTimeOffset? filter_EndTime = null, UsageSortType? sort_SortType = null, bool? sort_Ascending = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    }

}
