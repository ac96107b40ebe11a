/*
 * Changes at runtime which log levels every rule in the loaded NLog configuration accepts.
 * Reconfigure switches off all six levels on each rule, then EnableHigherLevel switches back on
 * the chosen level and each more severe one, and finally the loggers already created are
 * refreshed.
 */
namespace Utility {
    public class NLogUtility {
        public static void Reconfigure(NLog.LogLevel logLevel) {
            // Needs a loaded configuration; if LogManager.Configuration is null, this line throws.
            System.Collections.Generic.IList<NLog.Config.LoggingRule> rules = NLog.LogManager.Configuration.LoggingRules;

            foreach (NLog.Config.LoggingRule rule in rules) {
                // All levels are cleared first, so raising the threshold really drops the lower
                // levels; enabling alone would only ever add levels.
                rule.DisableLoggingForLevel(NLog.LogLevel.Trace);
                rule.DisableLoggingForLevel(NLog.LogLevel.Debug);
                rule.DisableLoggingForLevel(NLog.LogLevel.Info);
                rule.DisableLoggingForLevel(NLog.LogLevel.Warn);
                rule.DisableLoggingForLevel(NLog.LogLevel.Error);
                rule.DisableLoggingForLevel(NLog.LogLevel.Fatal);

                EnableHigherLevel(rule, logLevel);
            }

            // Loggers that already exist keep their cached level settings until this call, so
            // without it the new rules would not reach them.
            NLog.LogManager.ReconfigExistingLoggers();
        }

        public static void EnableHigherLevel(NLog.Config.LoggingRule rule, NLog.LogLevel logLevel) {
            // Matches on the level's name, so only these six names enable anything; any other
            // level, such as Off, leaves the rule fully disabled. For example, "Warn" enables
            // Warn, Error and Fatal, and leaves Trace, Debug and Info off.
            switch (logLevel.ToString()) {
                case "Trace":
                    rule.EnableLoggingForLevel(NLog.LogLevel.Trace);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Debug);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Info);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Warn);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Error);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Fatal);
                    break;
                case "Debug":
                    rule.EnableLoggingForLevel(NLog.LogLevel.Debug);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Info);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Warn);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Error);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Fatal);
                    break;
                case "Info":
                    rule.EnableLoggingForLevel(NLog.LogLevel.Info);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Warn);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Error);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Fatal);
                    break;
                case "Warn":
                    rule.EnableLoggingForLevel(NLog.LogLevel.Warn);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Error);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Fatal);
                    break;
                case "Error":
                    rule.EnableLoggingForLevel(NLog.LogLevel.Error);
                    rule.EnableLoggingForLevel(NLog.LogLevel.Fatal);
                    break;
                case "Fatal":
                    rule.EnableLoggingForLevel(NLog.LogLevel.Fatal);
                    break;
            }
        }
    }
}
