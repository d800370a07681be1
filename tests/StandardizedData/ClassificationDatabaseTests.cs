using System.Net;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation;
using Xunit;

namespace DALTATRO.Tests.StandardizedData;

public class ClassificationDatabaseTests
{
    /// <summary>
    /// Bundled workbooks are looked up in a Resources folder next to the test assembly.
    /// </summary>
    private static string Bundled(string file) => Path.Combine(AppContext.BaseDirectory, "Resources", file);

    [Fact]
    public async Task BundledWorkbookIsReadIntoSystemsAndValues()
    {
        var file = await new ExcelFileService().ReadFile(Bundled("Uniclass2015.xlsx"));
        var result = await new SystemExtractor(new ClassificationSystemService()).GetSystemGroups(file);

        Assert.Empty(result.Errors);
        // Systems come back in the order Facility, Space, Element, and Products is the last one.
        Assert.Equal(new[] { SystemFunctions.Facility, SystemFunctions.Space, SystemFunctions.Element }, result.Systems.Select(x => x.Function));
        var products = result.Systems.Last();
        Assert.Equal("Uniclass 2015 Products", products.Title);
        Assert.Equal("Classification.Uniclass.Pr.Number", products.ParameterNameNumber);
        Assert.Equal(new[] { "Pr_60", "Pr_70_70_48" }, products.TopLevelEntries.Select(x => x.Key));
        Assert.Equal("Boilers", products.FindEntry("Pr_60_60_08").Description);
        // Only leaves are returned: Pr_60 is dropped because it has entries below it, while
        // Pr_70_70_48 is both a top-level entry and a leaf.
        Assert.Equal(new[] { "Pr_60_60_08", "Pr_60_60_36", "Pr_70_70_48" }, Utility.GetLowestLevelValues(products.TopLevelEntries).Select(x => x.Key));
        Assert.Contains("Mechanical Equipment", products.CategoryOptions);
    }

    [Fact]
    public async Task SheetWithoutFunctionIsReportedAndSkipped()
    {
        // Notes has an empty function cell; Rooms has the function space in lower case and one
        // row, R1.
        var file = new FakeFile(new FakeSheet("Notes", "Notes", ""), new FakeSheet("Rooms", "Rooms", "space", ("R1", "Room")));

        var result = await new SystemExtractor(new ClassificationSystemService()).GetSystemGroups(file);

        var error = Assert.Single(result.Errors);
        Assert.Contains("'Notes'", error.Message);
        Assert.Equal("Rooms", Assert.Single(result.Systems).Title);
        // The workbook is closed even though one sheet produced an error.
        Assert.True(file.Closed);
    }

    [Fact]
    public async Task DownloadLandsInCacheAndSecondRequestUsesIt()
    {
        // A unique name ensures no cache file left by an earlier run satisfies the first request.
        var name = "PickList" + Guid.NewGuid().ToString("N");
        var content = File.ReadAllBytes(Bundled("FICM.xlsx"));
        using var server = new LoopbackServer(content);
        var db = new ClassificationDatabase("Pick list", "", DateTime.Now, server.Url + name + ".xlsx", "");
        var cache = new LocalCacheService(new FileDownloader());

        var first = await cache.GetLocalPathLocationAsync(db);
        var second = await cache.GetLocalPathLocationAsync(db);

        // The cached copy sits directly in the temp folder.
        Assert.Equal(Path.GetTempPath(), Path.GetDirectoryName(first) + Path.DirectorySeparatorChar);
        Assert.Equal(content, File.ReadAllBytes(first));
        Assert.Equal(first, second);
        // Only one request reaches the server, so the second call was answered from the cache.
        Assert.Equal(1, server.Requests);

        cache.RemoveLocalCache(db);
        // RemoveLocalCache deletes the cached file.
        Assert.False(File.Exists(first));
    }

    [Fact]
    public async Task FailedDownloadFallsBackToBundledCopyOnlyForBuiltInDatabases()
    {
        // With no content, every request is answered with 404.
        using var server = new LoopbackServer(null);
        var builtIn = new ClassificationDatabase("FICM", "", DateTime.Now, server.Url + "Missing" + Guid.NewGuid().ToString("N") + ".xlsx", "") { BuiltInType = BuiltInDatabases.FICM };
        var custom = new ClassificationDatabase("Mine", "", DateTime.Now, server.Url + "Missing" + Guid.NewGuid().ToString("N") + ".xlsx", "");
        var cache = new LocalCacheService(new FileDownloader());

        // The built-in FICM database falls back to the bundled Resources copy, while the custom
        // one has no fallback and the WebException escapes.
        Assert.EndsWith("Resources\\FICM.xlsx", await cache.GetLocalPathLocationAsync(builtIn));
        await Assert.ThrowsAsync<WebException>(() => cache.GetLocalPathLocationAsync(custom));
    }

    /// <summary>Serves the same bytes for every GET on 127.0.0.1, or 404 when there are none.</summary>
    private sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new();
        public string Url { get; }
        /// <summary>
        /// A public field, so the listener task can increment it with Interlocked while the test
        /// reads it.
        /// </summary>
        public int Requests;

        public LoopbackServer(byte[] content)
        {
            // Next excludes its upper bound, so the port lies between 20000 and 59999; a port
            // already in use makes Start throw.
            var port = new Random().Next(20000, 60000);
            Url = $"http://127.0.0.1:{port}/db/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // The loop serves requests on a pool thread until the listener is closed by Dispose.
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    Interlocked.Increment(ref Requests);
                    // The status is set before any body is written, since the headers go out with
                    // the first write.
                    context.Response.StatusCode = content == null ? 404 : 200;
                    if (content != null) await context.Response.OutputStream.WriteAsync(content);
                    context.Response.Close();
                }
            });
        }

        public void Dispose() => _listener.Close();
    }
}

/// <summary>
/// Holds the given sheets, and Closed records whether Close was called.
/// </summary>
internal sealed class FakeFile : IExcelFile
{
    public FakeFile(params IExcelSheet[] sheets) => Sheets = sheets.ToList();
    public List<IExcelSheet> Sheets { get; }
    public bool Closed { get; private set; }
    public void Close() => Closed = true;
}

/// <summary>A sheet in the layout ClassificationSystemService reads (B1 title, B4 function, rows from 9).</summary>
internal sealed class FakeSheet : IExcelSheet
{
    /// <summary>
    /// Cells are keyed by row and column, both counted from 1.
    /// </summary>
    private readonly Dictionary<(int, int), string> _cells = new();

    public FakeSheet(string name, string title, string function, params (string Key, string Description)[] rows)
    {
        Name = name;
        _cells[(1, 2)] = title;
        _cells[(4, 2)] = function;
        for (var i = 0; i < rows.Length; i++)
        {
            // Data rows start at row 9, so the second row's key lands at (10, 1) and its
            // description at (10, 2).
            _cells[(9 + i, 1)] = rows[i].Key;
            _cells[(9 + i, 2)] = rows[i].Description;
        }
    }

    public string Name { get; set; }

    /// <summary>
    /// Missing cells read as an empty string; the cast goes through object, so only T = string
    /// works and any other T throws InvalidCastException.
    /// </summary>
    public T GetValue<T>(int row, int column) => (T)(object)(_cells.TryGetValue((row, column), out var value) ? value : string.Empty);
}
