using System;
using System.Windows.Forms;
using NLog;

namespace NLogDemo
{
    public partial class F_NLogDemo : Form
    {
        #region instance fields
        //The NLog DLL allows programmers to create and use a logger object in their object code
        //The Logger object allows an application to send messages to log files
        //by calling it's instance methods Trace(), Debug(), Info(), Warn(), Error(), and Fatal()
        //Each instance method takes a string parameter that contains the log message to be logged.
        //We use the LogManager class's static method, GetCurrentClassLogger()
        //to get the logger object for this class.
        //Programmers that need to send a log message will write code
        // to call logger's instance methods Trace(), Debug(), Info(), Warn(), Error(), and Fatal() with a the log message.
        private static Logger logger = LogManager.GetCurrentClassLogger();
        #endregion
        public F_NLogDemo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Messages go out from lowest to highest severity, so the log shows which levels the
        /// current setup lets through. For example, at Error only the last two lines are written.
        /// </summary>
        private void cmdLogAll_Click(object sender, EventArgs e)
        {
            //The Logger object implements the following instace methods: Trace(), Debug(), Info(), Warn(), Error(), and Fatal()
            //Each method takes a string parameter that contains the error to be logged            
            logger.Trace("This is a Trace message");
            logger.Debug("This is a Debug message");
            logger.Info("This is an Info message");
            logger.Warn("This is a Warn message");
            logger.Error("This is an Error message");
            logger.Fatal("This is a Fatal error message"); 
        }

        private void cmdLogException_Click(object sender, EventArgs e)
        {
            try
            {
                int a = 10;
                int b = 0;
                // b is a variable rather than a constant, so this compiles and throws
                // DivideByZeroException at run time, which the catch below logs.
                int c = a / b;
            }
            catch(Exception ex)
            {
                // The exception is passed along with the message so its details are logged with
                // it.
                logger.ErrorException("This is an Error message", ex);
            }
        }
    }
}
