using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Npgsql;
using Xunit;

namespace Zalvirio.Analysis.Application.Tests;

/// <summary>
/// Binding the fixture to the "Program" collection makes xUnit build it once for every test class
/// in that collection and dispose it after their last test.
/// </summary>
[CollectionDefinition("Program")]
public class ProgramCollection : ICollectionFixture<ProgramFixture>
{
}

/// <summary>
/// Starts the program as the README does, in a process of its own on a free port of 127.0.0.1,
/// with databases of its own and an SMTP receiver; the program's files are this output folder.
/// </summary>
public sealed class ProgramFixture : IDisposable
{
    private readonly Process _process;

    /// <summary>
    /// Reads appsettings.json from the output folder, derives both connection strings with random
    /// database names, picks a free port and starts the program with command-line overrides. The
    /// constructor returns only once the console shows "Now listening on". Dispose reverses this:
    /// it kills the process, drops both databases and deletes the temp folder.
    /// </summary>
    public ProgramFixture()
    {
        Settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))).RootElement;
        // Eight hex characters of a new GUID, so each fixture gets database names of its own.
        var suffix = Guid.NewGuid().ToString("N")[..8];
        var connections = Settings.GetProperty("ConnectionConfigs");
        // Only the database of the first two ConnectionConfigs entries changes; host, user and the
        // other settings stay as configured.
        DatabaseConnectionString = WithDatabase(connections[0], "zalvirio_test_" + suffix);
        BaseDataConnectionString = WithDatabase(connections[1], "zalvirio_test_basedata_" + suffix);
        // The program runs in a "run" subfolder of a fresh temp folder, so output written beside
        // it, such as generated models, stays inside the folder that Dispose deletes.
        WorkDirectory = Directory.CreateDirectory(Path.Combine(Directory.CreateTempSubdirectory("zalvirio-tests-").FullName, "run")).FullName;

        // Port 0 lets the system choose a free port; the listener stops at once so that the
        // program can bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}") };

        // Each --Key=value argument overrides that configuration key. The content root is the
        // output folder, so settings are read from there while the working folder stays empty.
        // Smtp is a property initialiser, so its listener is already running when its port is read
        // here.
        var start = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = WorkDirectory,
            RedirectStandardOutput = true,
            ArgumentList =
            {
                Path.Combine(AppContext.BaseDirectory, "Zalvirio.Analysis.Application.dll"),
                "--urls", Client.BaseAddress.ToString(),
                "--contentRoot", AppContext.BaseDirectory,
                "--ConnectionConfigs:0:ConnectionString=" + DatabaseConnectionString,
                "--ConnectionConfigs:1:ConnectionString=" + BaseDataConnectionString,
                "--SmtpOptions:Port=" + Smtp.Port
            }
        };
        _process = Process.Start(start)!;
        // The handler is attached before reading begins so no line is lost; the redirected output
        // must be read, or the child could block once the pipe fills.
        _process.OutputDataReceived += (_, e) => { if (e.Data != null) ConsoleLines.Enqueue(e.Data); };
        _process.BeginOutputReadLine();
        WaitUntil(() => ConsoleLines.Any(l => l.Contains("Now listening on")), TimeSpan.FromSeconds(60));
    }

    public JsonElement Settings { get; }

    public string DatabaseConnectionString { get; }

    public string BaseDataConnectionString { get; }

    /// <summary>
    /// The program's working folder, an empty folder of its own.
    /// </summary>
    public string WorkDirectory { get; }

    public HttpClient Client { get; }

    public SmtpReceiver Smtp { get; } = new();

    public ConcurrentQueue<string> ConsoleLines { get; } = new();

    /// <summary>
    /// The file for today's date, so a run that crosses midnight reads the new day's file.
    /// </summary>
    public static string LogPath => Path.Combine(AppContext.BaseDirectory, "Logs", $"Log{DateTime.Now:yyyyMMdd}.log");

    public static string ReadLog()
    {
        if (!File.Exists(LogPath)) return "";
        // ReadWrite sharing lets the log open while the program still holds it for writing.
        using var reader = new StreamReader(new FileStream(LogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        return reader.ReadToEnd();
    }

    /// <summary>
    /// Polls every 100 ms. A value counts as arrived unless it is null or false, so both bool
    /// checks and FirstOrDefault results work; an int 0 would count as arrived.
    /// </summary>
    public static T WaitUntil<T>(Func<T> read, TimeSpan timeout)
    {
        var stopwatch = Stopwatch.StartNew();
        while (true)
        {
            var value = read();
            if (value is not (null or false)) return value;
            if (stopwatch.Elapsed > timeout) throw new TimeoutException("Nothing came within " + timeout);
            Thread.Sleep(100);
        }
    }

    public async Task<string> GetToken(int id)
    {
        var body = await Client.GetStringAsync($"/api/Test/GetToken?id={id}");
        return JsonDocument.Parse(body).RootElement.GetProperty("accessToken").GetString()!;
    }

    public void Dispose()
    {
        // Kills the whole process tree and waits, so the program's connections and files are
        // released before cleanup.
        _process.Kill(true);
        _process.WaitForExit();
        Smtp.Dispose();
        // This clears the idle pooled connections of the test process; WITH (FORCE) then ends any
        // other session still on the database, which the drop would otherwise refuse.
        NpgsqlConnection.ClearAllPools();
        foreach (var connectionString in new[] { DatabaseConnectionString, BaseDataConnectionString })
        {
            var database = new NpgsqlConnectionStringBuilder(connectionString).Database;
            // A database cannot be dropped while connected to it, so the drop runs from
            // "postgres".
            using var connection = new NpgsqlConnection(WithDatabase(connectionString, "postgres"));
            connection.Open();
            new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{database}\" WITH (FORCE)", connection).ExecuteNonQuery();
        }
        Directory.Delete(Path.GetDirectoryName(WorkDirectory)!, true);
    }

    public static string WithDatabase(JsonElement connection, string database) =>
        WithDatabase(connection.GetProperty("ConnectionString").GetString()!, database);

    public static string WithDatabase(string connectionString, string database) =>
        new NpgsqlConnectionStringBuilder(connectionString) { Database = database }.ConnectionString;
}
