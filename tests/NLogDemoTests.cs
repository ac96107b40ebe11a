/*
 * Drives the F_NLogDemo form's buttons and checks what NLog records. Click shows the form, reaches
 * a private Button field by reflection and fires PerformClick. LogTo replaces the global
 * configuration with a single in-memory target in the given layout, so each test reads
 * memory.Logs. The last test instead loads the demo's NLog.config and checks the service's console
 * output.
 */
using System.Reflection;
using System.Windows.Forms;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLogDemo;
using Utility;
using Xunit;

[Collection("Services")]
public class NLogDemoTests
{
    static void Click(string button)
    {
        using (var form = new F_NLogDemo())
        {
            form.Show();
            // The name must match a private instance field of F_NLogDemo; otherwise GetField
            // returns null and the next line throws.
            var field = typeof(F_NLogDemo).GetField(button, BindingFlags.NonPublic | BindingFlags.Instance);
            ((Button)field.GetValue(form)).PerformClick();
        }
    }

    static MemoryTarget LogTo(string layout)
    {
        var memory = new MemoryTarget { Layout = layout };
        var config = new LoggingConfiguration();
        config.AddRuleForAllLevels(memory);
        LogManager.Configuration = config;
        return memory;
    }

    [Fact]
    public void ReConfigNLogTurnsEveryRuleOnForTraceAndDebug()
    {
        LogManager.Configuration = new XmlLoggingConfiguration(Services.Root + "003_NLogDemo/NLog.config");
        Program.ReConfigNLog();
        Assert.All(LogManager.Configuration.LoggingRules, rule =>
            Assert.True(rule.IsLoggingEnabledForLevel(LogLevel.Trace) && rule.IsLoggingEnabledForLevel(LogLevel.Debug)));
    }

    [Fact]
    public void LogAllAtErrorWritesOnlyTheErrorAndFatalMessages()
    {
        MemoryTarget memory = LogTo("${level}|${message}");
        // This runs after LogTo because it adjusts the rules of the current configuration; at
        // Error, only the Error and Fatal messages from the button reach memory.
        NLogUtility.Reconfigure(LogLevel.Error);
        Click("cmdLogAll");
        Assert.Equal(new[] { "Error|This is an Error message", "Fatal|This is a Fatal error message" }, memory.Logs);
    }

    [Fact]
    public void LogExceptionWritesTheErrorWithTheExceptionDetails()
    {
        MemoryTarget memory = LogTo("${level}|${message}|${exception:format=tostring}");
        Click("cmdLogException");
        Assert.StartsWith("Error|This is an Error message|System.DivideByZeroException", Assert.Single(memory.Logs));
    }

    [Fact]
    public void TheDemoConfigSendsAClickedMessageToTheService()
    {
        var output = Services.CaptureConsole();
        LogManager.Configuration = new XmlLoggingConfiguration(Services.Root + "003_NLogDemo/NLog.config");
        Click("cmdLogException");
        // Flush pushes buffered events out before polling, and the console text doubles as the
        // failure message.
        LogManager.Flush();
        Assert.True(Services.WaitFor(() => output.ToString().Contains("RowsAffected: 1")), output.ToString());
    }
}
