/*
 * Calls the running NLogService endpoints as a client. A ChannelFactory proxy asks the config
 * service for log levels by id, and a LogReceiverWebServiceTarget sends two events to the
 * receiver, whose stored inserts appear as "RowsAffected: 1" in the captured console output.
 */
using System.ServiceModel;
using System.Text.RegularExpressions;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLogService;
using Xunit;

[Collection("Services")]
public class NLogServiceTests
{
    [Fact]
    public void GetLogLevelAnswersErrorForAlexAndTraceForAnyOtherId()
    {
        INLogConfigService proxy = new ChannelFactory<INLogConfigService>(
            new BasicHttpBinding(), Program.BaseAddress + "NLogConfigService.svc").CreateChannel();
        Assert.Equal("Error", proxy.GetLogLevel("Alex"));
        Assert.Equal("Trace", proxy.GetLogLevel("SampleUser"));
    }

    [Fact]
    public void ReceivedEventsAreStored()
    {
        var output = Services.CaptureConsole();
        var target = new LogReceiverWebServiceTarget { EndpointAddress = Program.BaseAddress + "LogReceiverServer.svc" };
        // Each parameter pairs a property name with the layout renderer of the same name, matching
        // the keys the database insert reads.
        foreach (string name in new[] { "time", "level", "logger", "message", "exception" })
            target.Parameters.Add(new MethodCallParameter(name, "${" + name + "}"));
        var config = new LoggingConfiguration();
        config.AddRuleForAllLevels(target, "Receiver");
        LogManager.Configuration = config;

        Logger logger = LogManager.GetLogger("Receiver");
        logger.Info("a short message");
        // A 5000-character message checks that long text is stored as well.
        logger.Info(new string('x', 5000));
        LogManager.Flush();

        Assert.True(Services.WaitFor(() => Regex.Matches(output.ToString(), "RowsAffected: 1").Count == 2), output.ToString());
    }
}
