/*
 * Hosts two WCF services over basic HTTP under one base address: a config service and NLog's log
 * receiver. Main opens both through OpenHosts, prints the address, then blocks its thread forever
 * so the hosts keep serving. OpenHosts returns the opened hosts to its caller.
 */
using System;
using System.ServiceModel;
using System.Threading;
using NLog.LogReceiverService;

namespace NLogService
{
    public static class Program
    {
        /// <summary>
        /// Each endpoint address is this base plus a .svc name. The tests build their client
        /// addresses the same way, so the trailing slash is needed.
        /// </summary>
        public const string BaseAddress = "http://localhost:8733/NLogConfig/";

        static void Main()
        {
            OpenHosts();
            Console.WriteLine("NLogService is running at {0}", BaseAddress);
            // Stays up until stopped, also when started in the background with no stdin.
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost[] OpenHosts()
        {
            ServiceHost configHost = new ServiceHost(typeof(NLogConfigService));
            configHost.AddServiceEndpoint(typeof(INLogConfigService), new BasicHttpBinding(), BaseAddress + "NLogConfigService.svc");
            configHost.Open();
            ServiceHost receiverHost = new ServiceHost(typeof(LogReceiverServer));
            receiverHost.AddServiceEndpoint(typeof(ILogReceiverServer), new BasicHttpBinding(), BaseAddress + "LogReceiverServer.svc");
            receiverHost.Open();
            return new ServiceHost[] { configHost, receiverHost };
        }
    }
}
