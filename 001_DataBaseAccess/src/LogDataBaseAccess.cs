/*
 * Reads the Database target from the NLog.config beside the application, storing its connection
 * string, command text and parameter list, then InsertLog executes that command against SQL Server
 * once per log event, binding each parameter from the event's properties. The constructor performs
 * the read, so a new instance is ready to insert. Failures in either step go to the class logger
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using NLog;

namespace DataBaseAccess
{
    public class LogDataBaseAccess
    {
        private string _DBConn;
        private string _CommandText;
        private static Logger logger = LogManager.GetCurrentClassLogger();
        public LogDataBaseAccess()
        {
            ReadNLogConfigure();
        }
        public String DBConn
        {
            get { return _DBConn; }
            set { _DBConn = value; }
        }

        public String CommandText
        {
            get { return _CommandText; }
            set { _CommandText = value; }
        }
        protected List<DBParameter> DBParameters { get; set; }

        public void ReadNLogConfigure()
        {
            try
            { 
                string fileString = "";
                using (System.IO.StreamReader fileReader = new System.IO.StreamReader(AppDomain.CurrentDomain.BaseDirectory + "NLog.config"))
                {
                    fileString = fileReader.ReadToEnd();
                }
                // Removing the default namespace and xsi prefixes lets the unprefixed XPath below
                // match, and turns xsi:type into the plain type attribute it tests.
                fileString = fileString.Replace("xmlns=\"http://www.nlog-project.org/schemas/NLog.xsd\"", "");
                fileString = fileString.Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", "");
                fileString = fileString.Replace("xsi:", "");
                System.Xml.XmlDocument aConfigXmlDoc = new System.Xml.XmlDocument();
                aConfigXmlDoc.LoadXml(fileString);
                System.Xml.XmlNode dataBaseNode = aConfigXmlDoc.SelectSingleNode("//target[@type=\"Database\"]");
                // Reset before the target check, so a config without a Database target leaves an
                // empty list and InsertLog binds no parameters.
                DBParameters = new List<DBParameter>();
                if (dataBaseNode != null)
                {
                    DBConn = dataBaseNode.Attributes["connectionString"].Value;
                    CommandText = dataBaseNode.Attributes["commandText"].Value;
                    foreach (System.Xml.XmlNode node in dataBaseNode.SelectNodes("parameter"))
                    {
                        DBParameter dbParameter = new DBParameter();
                        dbParameter.Name = node.Attributes["name"].Value;
                        // Layout is the parameter name minus every @, e.g. @message gives message,
                        // which is the property key InsertLog reads.
                        dbParameter.Layout = node.Attributes["name"].Value.Replace("@", "");
                        DBParameters.Add(dbParameter);
                    }
                }
            }
            catch(Exception ex)
            { logger.Error(ex); }
        }
        public void InsertLog(NLog.LogEventInfo ev)
        {
            try
            {
                using (SqlConnection sqlConn = new SqlConnection(DBConn))
                {
                    SqlCommand sqlCommand = new SqlCommand(CommandText, sqlConn);
                    foreach (DBParameter dbParameter in DBParameters)
                    {
                        // Each value comes from ev.Properties under the Layout key, so callers
                        // must set one property per configured parameter.
                        sqlCommand.Parameters.AddWithValue(dbParameter.Name, ev.Properties[dbParameter.Layout]);
                    }
                    // Open and execute errors are caught here; the outer catch covers connection
                    // construction and parameter binding.
                    try
                    {
                        sqlConn.Open();
                        int rowsAffected = sqlCommand.ExecuteNonQuery();
                        Console.WriteLine("RowsAffected: {0}", rowsAffected);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

        }
    }
}
