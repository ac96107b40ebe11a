/*
 * Gives xUnit tests a shared fixture: the constructor launches the TDS server on a fresh temporary
 * SQLite database, polls port 1433 until it accepts connections, then opens the service hosts.
 * Dispose closes those hosts, then kills the server process. Tests in the "Services" collection
 * share one instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using NLogService;
using Xunit;

/// <summary>
/// Starts the SQL Server stand-in on a new database file and opens the service's hosts in-process.
/// </summary>
public class Services : IDisposable
{
    public static readonly string Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../");
    readonly Process sqlServer;
    readonly ServiceHost[] hosts;

    public Services()
    {
        // Mono's test host leaves out the trailing separator that a program's base directory has,
        // and LogDataBaseAccess appends "NLog.config" to it.
        var setup = (AppDomainSetup)typeof(AppDomain).GetMethod("getSetup", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(AppDomain.CurrentDomain, null);
        setup.ApplicationBase = setup.ApplicationBase.TrimEnd('/') + "/";
        // A new GUID-named file makes the server run the schema script, because it only does so
        // when the file does not yet exist.
        string database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        sqlServer = Process.Start(new ProcessStartInfo("dotnet", string.Format(
            "\"{0}stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll\" \"{0}004_NLogService/Log.sql\" \"{1}\"", Root, database))
            { UseShellExecute = false });
        Assert.True(WaitFor(() =>
        {
            try { new TcpClient("localhost", 1433).Close(); return true; }
            catch (SocketException) { return false; }
        }), "the SQL Server stand-in does not answer");
        hosts = Program.OpenHosts();
    }

    public void Dispose()
    {
        foreach (ServiceHost host in hosts)
            host.Close();
        sqlServer.Kill();
    }

    public static StringWriter CaptureConsole()
    {
        var output = new StringWriter();
        // Output stays redirected until a caller resets it, since nothing here restores the
        // previous writer.
        Console.SetOut(output);
        return output;
    }

    public static bool WaitFor(Func<bool> condition)
    {
        // Polls at most 100 times, 200 ms apart, so about 20 seconds, then checks once more for
        // the result.
        for (int i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(200);
        return condition();
    }
}

[CollectionDefinition("Services")]
public class ServicesCollection : ICollectionFixture<Services> { }
