/*
 * Checks that LogDataBaseAccess.InsertLog, given an event with time, level, logger and message
 * properties but no exception property, stores nothing and reports a KeyNotFoundException through
 * NLog at Error level.
 */
using DataBaseAccess;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

[Collection("Services")]
public class LogDataBaseAccessTests
{
    [Fact]
    public void AnEventLackingAParameterPropertyStoresNothingAndLogsTheError()
    {
        var output = Services.CaptureConsole();
        var memory = new MemoryTarget { Layout = "${level} ${message} ${exception}" };
        var config = new LoggingConfiguration();
        config.AddRuleForAllLevels(memory);
        LogManager.Configuration = config;
        var ev = new LogEventInfo(LogLevel.Info, "Client.Test", "no exception property");
        foreach (string name in new[] { "time", "level", "logger", "message" })
            ev.Properties[name] = name;

        new LogDataBaseAccess().InsertLog(ev);

        // The absence of any "RowsAffected" text in the captured console output shows that no
        // insert completed.
        Assert.DoesNotContain("RowsAffected", output.ToString());
        Assert.Contains(memory.Logs, line => line.StartsWith("Error") && line.Contains("KeyNotFoundException"));
    }
}
