using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// A stored report: a zip archive holding the report JSON as one entry.
    /// </summary>
    public sealed class AvtReportFile : IDisposable
    {
        private const string ReportEntryName = "report.json";

        private readonly Stream _stream;
        private readonly ZipArchive _archive;

        /// <summary>
        /// Wraps an archive stream; the stream is disposed with this file.
        /// </summary>
        public AvtReportFile(Stream stream)
        {
            _stream = stream ?? throw new ArgumentNullException(nameof(stream));
            _archive = new ZipArchive(stream, ZipArchiveMode.Read);
        }

        public static async Task<AvtReportFile> OpenFromFile(string filePath, CancellationToken cancellation = default)
        {
            var stream = new MemoryStream();
            using (var file = File.OpenRead(filePath))
            {
                await file.CopyToAsync(stream, cancellation).ConfigureAwait(false);
            }

            stream.Position = 0;
            return new AvtReportFile(stream);
        }

        /// <summary>
        /// Packs a report JSON stream into a new archive held in memory.
        /// </summary>
        public static async Task<AvtReportFile> CreateFromReportStream(Stream reportStream, CancellationToken cancellation = default)
        {
            var stream = new MemoryStream();
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
            using (var entry = archive.CreateEntry(ReportEntryName).Open())
            {
                await reportStream.CopyToAsync(entry, cancellation).ConfigureAwait(false);
            }

            stream.Position = 0;
            return new AvtReportFile(stream);
        }

        /// <summary>
        /// Opens the report JSON; the stream lives as long as this file.
        /// </summary>
        public Stream OpenReportStream()
        {
            ZipArchiveEntry entry = _archive.GetEntry(ReportEntryName)
                                    ?? throw new InvalidDataException("The report file holds no " + ReportEntryName);
            return entry.Open();
        }

        public async Task SaveToFile(string filePath, CancellationToken cancellation = default)
        {
            _stream.Position = 0;
            using var file = File.Create(filePath);
            await _stream.CopyToAsync(file, cancellation).ConfigureAwait(false);
        }

        public void Dispose()
        {
            _archive.Dispose();
            _stream.Dispose();
        }
    }
}
