/*
 * Loads, converts and saves validation reports, translating between the report client's DTOs and
 * the app's ReportRun model through TranslateReport. Summaries come straight from the client's
 * item report history. A full report is fetched by asking the client for a download URL, pulling
 * the JSON with the shared HTTP client and deserializing it with structure-item converters. Saving
 * runs the other way: translate, serialize in camelCase, wrap in a stream, then write to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.ModelChecker.API.Avt.Translators;
using JALRANIX.DALTATRO.ModelChecker.API.Converters;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using Autodesk.ValidationTool.Client;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using Autodesk.ValidationTool.DataModel.V1.Extensions;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using Autodesk.ValidationTool.DataModel.V1.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation {
    public class AvtReportService : IAvtReportService {
        private readonly IReportClient _client;

        public AvtReportService( IReportClient client ) {
            // A null client is rejected here, so the other methods can use _client without checks.
            _client = client ?? throw new ArgumentNullException( nameof( client ) );
        }

        public Task<ICollection<AvtV1ItemReportSummaryDto>> GetReportSummariesAsync( string modelId ) {
            // Only null is rejected; an empty id still goes to the client.
            if ( modelId == null ) { throw new ArgumentNullException( nameof( modelId ) ); }

            return _client.ListItemReportHistoryAsync( modelId, null, default, default );
        }

        public async Task<ReportRun> GetReportAsync( string id ) {
            var downloadData = await _client.GetFullReportAsync( id, default ).ConfigureAwait( true );

            // A missing, empty or whitespace URL stops here, before any HTTP request is made.
            if ( string.IsNullOrWhiteSpace( downloadData.DownloadUrl ) ) {
                throw new InvalidOperationException( "Download URL was null" );
            }

            var response = await ServiceContainer.HttpClient.GetStringAsync( downloadData.DownloadUrl )
                .ConfigureAwait( true );

            // One converter is registered for each concrete DTO (heading, section, check), each
            // paired with IReportStructureItem.
            JsonSerializerSettings settings = new JsonSerializerSettings {
                Converters = {
                    new JsonConvStructureItem<ReportHeadingDto, IReportStructureItem>(),
                    new JsonConvStructureItem<AvtV1ReportSectionDto, IReportStructureItem>(),
                    new JsonConvStructureItem<AvtV1ReportCheckDto, IReportStructureItem>() //For deserialization
                }
            };

            var dto = JsonConvert.DeserializeObject<AvtV1ReportDto>( response, settings );

            return TranslateReport.GetReportFromApi( dto );
        }

        public async Task<ReportRun> GetReportFromFile( string filePath ) {
            var reader = new ReportJsonReader();

            var dto = await reader.GetReportDtoFromFile( filePath, default ).ConfigureAwait( true );

            return TranslateReport.GetReportFromApi( dto );
        }

        public async Task SaveReport( ReportRun report, string filePath ) {
            var dto = TranslateReport.GetApiReportFromReport( report );

            // The camelCase naming applies to every serialized property name.
            var settings = new JsonSerializerSettings {
                ContractResolver = new DefaultContractResolver {
                    NamingStrategy = new CamelCaseNamingStrategy()
                }
            };

            string jsonString = JsonConvert.SerializeObject( dto, settings );

            // The report file type is built from a stream, so the JSON text is first encoded as
            // UTF-8 bytes in memory.
            var outputStream = new MemoryStream( Encoding.UTF8.GetBytes( jsonString ) );

            // Unlike the reading methods, these awaits use ConfigureAwait(false), so continuations
            // need not resume on the caller's context.
            var file = await AvtReportFile.CreateFromReportStream( outputStream, default ).ConfigureAwait( false );

            await file.SaveToFile( filePath, default ).ConfigureAwait( false );
        }
    }
}
