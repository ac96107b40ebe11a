/*
 * Answers the log-level contract with a fixed rule: one user ID gets "Error", and every other ID
 * gets "Trace".
 */
namespace NLogService
{
    public class NLogConfigService : INLogConfigService
    {
        public string GetLogLevel(string userID)
        {
            // This is an ordinal, case-sensitive comparison, so a null ID or a differently cased
            // ID falls through to "Trace".
            if (userID == "Alex")
            {
                return "Error";
            }
            else
            {
                return "Trace";
            }
        }
    }
}
