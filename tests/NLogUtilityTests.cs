/*
 * Tests NLogUtility.Reconfigure against one catch-all rule, which RuleFrom installs as the global
 * configuration. Raising the level to Warn must disable Trace, Debug and Info and keep Warn
 * through Fatal. LogLevel.Off, which is outside the six levels, must leave the rule with no
 * levels.
 */
using NLog;
using NLog.Config;
using NLog.Targets;
using Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class NLogUtilityTests
{
    static LoggingRule RuleFrom(LogLevel minLevel)
    {
        var config = new LoggingConfiguration();
        var rule = new LoggingRule("*", minLevel, new MemoryTarget());
        config.LoggingRules.Add(rule);
        LogManager.Configuration = config;
        return rule;
    }

    [Fact]
    public void ReconfigureRaisesEveryRuleToTheLevelAndAbove()
    {
        LoggingRule rule = RuleFrom(LogLevel.Trace);
        NLogUtility.Reconfigure(LogLevel.Warn);
        foreach (LogLevel level in new[] { LogLevel.Trace, LogLevel.Debug, LogLevel.Info })
            Assert.False(rule.IsLoggingEnabledForLevel(level), level.Name);
        foreach (LogLevel level in new[] { LogLevel.Warn, LogLevel.Error, LogLevel.Fatal })
            Assert.True(rule.IsLoggingEnabledForLevel(level), level.Name);
    }

    [Fact]
    public void ReconfigureToALevelOutsideTheSixTurnsTheRuleOff()
    {
        LoggingRule rule = RuleFrom(LogLevel.Info);
        NLogUtility.Reconfigure(LogLevel.Off);
        Assert.Empty(rule.Levels);
    }
}
