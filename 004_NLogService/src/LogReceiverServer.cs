/*
 * Receives batches of NLog events sent by remote clients, converts them to LogEventInfo objects,
 * prints both counts to the console, and stores each event through a single database accessor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using NLog.LogReceiverService;
using DataBaseAccess;

namespace NLogService
{
    public class LogReceiverServer : ILogReceiverServer
    {
        #region ILogReceiverServer Members

        public void ProcessLogMessages(NLogEvents nevents)
        {
            // The "Client." prefix is added to each converted event's logger name.
            IList<NLog.LogEventInfo> events = nevents.ToEventInfo("Client.");
            Console.WriteLine("in: {0} {1}", nevents.Events.Length, events.Count);

            LogDataBaseAccess ldb = new LogDataBaseAccess();

            foreach (var ev in events)
            {
                ldb.InsertLog(ev);
            }       
        }

        #endregion
    }
}
