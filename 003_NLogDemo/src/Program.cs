/*
 * Asks a WCF service over basic HTTP for a log level for a fixed user, applies it to NLog, then
 * runs the demo form. Main does this before Application.Run, so the chosen level is in force
 * before any button handler logs.
 */
using System;
using System.Windows.Forms;
using NLog;

namespace NLogDemo
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ReConfigNLog();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new F_NLogDemo());
        }
        public static void ReConfigNLog()
        {
            System.ServiceModel.BasicHttpBinding binding = new System.ServiceModel.BasicHttpBinding();
            var address = new System.ServiceModel.EndpointAddress("http://localhost:8733/NLogConfig/NLogConfigService.svc");
            var channelFactory = new System.ServiceModel.ChannelFactory<NLogService.INLogConfigService>(binding, address);
            // The proxy implements the service contract and also IClientChannel, which is why it
            // can be cast below to close or abort it.
            var proxy = channelFactory.CreateChannel();
            string user = "SampleUser";
            // This call blocks. If the service cannot be reached, the channel and its factory are
            // aborted and the exception leaves Main before the form is shown.
            string logLevelString;
            try
            {
                logLevelString = proxy.GetLogLevel(user);
                ((System.ServiceModel.IClientChannel)proxy).Close();
                // The factory is closed only after the channel it created, once the reply has been
                // read.
                channelFactory.Close();
            }
            catch
            {
                ((System.ServiceModel.IClientChannel)proxy).Abort();
                channelFactory.Abort();
                throw;
            }

            // Matching is exact and case-sensitive, so "debug", "Info", "Warn" or a null reply
            // match no case and NLog keeps its existing configuration.
            switch (logLevelString)
            {
                case "Debug":
                    Utility.NLogUtility.Reconfigure(LogLevel.Debug);
                    break;
                case "Error":
                    Utility.NLogUtility.Reconfigure(LogLevel.Error);
                    break;
                case "Trace":
                    Utility.NLogUtility.Reconfigure(LogLevel.Trace);
                    break;
            }
        }
    }
}
