/*
 * Holds one log entry (level, message, optional exception, timestamp) that Write2LogFile queues
 * and writes out as one line.
 */
using System;

namespace Sollatro.Logging 
{				
    public class LogInfo
    {
        public LogInfo()
		{
		}

        int wLevel = 0;

        public int Level {
            get { return wLevel; }
            set { wLevel = value; }
        }

        string wMessage = "";

        public string Message {
            get { return wMessage; }
            set { wMessage = value; }
        }

        /// <summary>
        /// When non-null, the writer outputs this exception's message, source and trace in place of
        /// Message.
        /// </summary>
        Exception wExceptionLog = null;

        public Exception ExceptionLog {
            get { return wExceptionLog; }
            set { wExceptionLog = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue until set.
        /// </summary>
        DateTime wLogTime = new DateTime();

        public DateTime LogTime {
            get { return wLogTime; }
            set { wLogTime = value; }
        }
    }
}
