/*
 * WCF contract through which a caller fetches a log level by user ID.
 */
namespace NLogService
{
    using System.ServiceModel;

    [ServiceContract]
    public interface INLogConfigService
    {
        [OperationContract]
        string GetLogLevel(string userID);
    }
}
