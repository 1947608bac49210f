using System;
using System.Text;
using System.Collections;
using System.IO;
using System.Threading;

namespace Sollatro.Logging
{
	/// <summary>
	/// Queues LogInfo entries from callers and drains them to a daily log file under a yyyyMM
	/// folder. The Queue is synchronized, since callers enqueue on their own threads while the
	/// writer thread drains it.
	/// </summary>
	public class Write2LogFile
	{
		public Queue LOG_THREAD_QUEUE = Queue.Synchronized(new Queue(10000));			
		public char TAB_CHAR = '\t';
		public string LOG_FOLDER = "";		
		public string LOG_FILE_PREFIX = "log_";		

		public Write2LogFile()
		{
		}

		/// <summary>
		/// Runs forever and never returns, so it must be started on its own thread.
		/// </summary>
		public void ExecuteWriteLogFile(){
   			int wTryCount = 0;
			string wNewFolder;
			StreamWriter LogFile;
			System.DateTime LogDate = System.DateTime.Today;
			wNewFolder = LOG_FOLDER;
			if (!wNewFolder.EndsWith("\\")) wNewFolder += "\\";
			wNewFolder += System.DateTime.Now.ToString("yyyyMM")+"\\";
			Directory.CreateDirectory(wNewFolder);
			LogInfo log;
							
			//open file
			while (true){
				try{
					// Each failed open bumps the counter, so retries try log_yyyyMMdd_1.log,
					// _2.log and so on, with a 10 ms pause between attempts.
					if (wTryCount > 0)
						LogFile = new StreamWriter( wNewFolder + LOG_FILE_PREFIX + System.DateTime.Now.ToString("yyyyMMdd") + "_" + wTryCount + ".log",true);
					else
						LogFile = new StreamWriter( wNewFolder + LOG_FILE_PREFIX + System.DateTime.Now.ToString("yyyyMMdd") + ".log",true);
					break;
				}
				catch (Exception e){
					wTryCount ++;
				}
				Thread.Sleep(10);
			}
			// The day is checked once per pass, so entries queued just before midnight may land in
			// the next day's file.
			while (true){ //เขียนถ้าวันที่เท่ากันกับปัจจุบัน
				if (!LogDate.Equals(System.DateTime.Today)){ //log file's date change
					wNewFolder = LOG_FOLDER;
					if (!wNewFolder.EndsWith("\\")) wNewFolder += "\\";
					wNewFolder += System.DateTime.Now.ToString("yyyyMM")+"\\";
					// The old file is closed only once the new day's file is open; until then
					// entries go on to the old file and the open is tried again on the next pass.
					try{
						Directory.CreateDirectory(wNewFolder);
						StreamWriter wNewLogFile = new StreamWriter( wNewFolder + LOG_FILE_PREFIX + System.DateTime.Now.ToString("yyyyMMdd") + ".log",true);
						LogFile.Close();
						LogFile = wNewLogFile;
						LogDate = System.DateTime.Today;
					}
					catch (Exception e){
					}
				}

				while (LOG_THREAD_QUEUE.Count > 0){
					// The entry stays out of the queue while it is written, so a failed write
					// re-enqueues it at the tail and leaves the drain until the next pass, after
					// the pause and the date check.
					log = (LogInfo) LOG_THREAD_QUEUE.Dequeue();
					try{					
						StringBuilder wLogStr = new StringBuilder();
						// A line reads "[dd/MM/yyyy HH:mm:ss]", tab, level, tab, text; exception
						// entries span several lines.
						wLogStr.Append("[" + log.LogTime.ToString("dd/MM/yyyy HH:mm:ss") + "]");						 
						wLogStr.Append (this.TAB_CHAR);		
						wLogStr.Append (log.Level);
						wLogStr.Append (this.TAB_CHAR);
						if (log.ExceptionLog == null)
						{					
							wLogStr.Append (log.Message);
						}
						else
						{
							wLogStr.AppendLine (log.ExceptionLog.Message);					
							wLogStr.AppendLine ("SRC : " + log.ExceptionLog.Source);					
							wLogStr.AppendLine("TRACE : " + log.ExceptionLog.StackTrace);					
						}					
						
						LogFile.WriteLine(wLogStr.ToString());
						LogFile.Flush ();
					}
					catch (Exception ex){
						LOG_THREAD_QUEUE.Enqueue(log);
						break;
					}
					Thread.Sleep(10);				
				}
				// Pauses 1 s once the queue is empty before checking the date again.
				Thread.Sleep(1000);
			} //while (true)
		}


		#region ATM
		/// <summary>
		/// Same loop as ExecuteWriteLogFile but writes only the message or exception text, with no
		/// time or level prefix.
		/// </summary>
		public void ExecuteWriteLogFileExt(){
   			int wTryCount = 0;
			string wNewFolder;
			StreamWriter LogFile;
			System.DateTime LogDate = System.DateTime.Today;
			wNewFolder = LOG_FOLDER;
			if (!wNewFolder.EndsWith("\\")) wNewFolder += "\\";
			wNewFolder += System.DateTime.Now.ToString("yyyyMM")+"\\";
			Directory.CreateDirectory(wNewFolder);
			LogInfo log;
							
			//open file
			while (true){
				try{
					if (wTryCount > 0)
						LogFile = new StreamWriter( wNewFolder + LOG_FILE_PREFIX + System.DateTime.Now.ToString("yyyyMMdd") + "_" + wTryCount + ".log",true);
					else
						LogFile = new StreamWriter( wNewFolder + LOG_FILE_PREFIX + System.DateTime.Now.ToString("yyyyMMdd") + ".log",true);
					break;
				}
				catch (Exception e){
					wTryCount ++;
				}
				Thread.Sleep(10);
			}
			while (true){ //เขียนถ้าวันที่เท่ากันกับปัจจุบัน
				if (!LogDate.Equals(System.DateTime.Today)){ //log file's date change
					wNewFolder = LOG_FOLDER;
					if (!wNewFolder.EndsWith("\\")) wNewFolder += "\\";
					wNewFolder += System.DateTime.Now.ToString("yyyyMM")+"\\";
					// The old file is closed only once the new day's file is open; until then
					// entries go on to the old file and the open is tried again on the next pass.
					try{
						Directory.CreateDirectory(wNewFolder);
						StreamWriter wNewLogFile = new StreamWriter( wNewFolder + LOG_FILE_PREFIX + System.DateTime.Now.ToString("yyyyMMdd") + ".log",true);
						LogFile.Close();
						LogFile = wNewLogFile;
						LogDate = System.DateTime.Today;
					}
					catch (Exception e){
					}
				}

				while (LOG_THREAD_QUEUE.Count > 0){
					log = (LogInfo) LOG_THREAD_QUEUE.Dequeue();
					try{					
						StringBuilder wLogStr = new StringBuilder();
						if (log.ExceptionLog == null)
						{					
							wLogStr.Append (log.Message);
						}
						else
						{
							wLogStr.AppendLine (log.ExceptionLog.Message);					
							wLogStr.AppendLine ("SRC : " + log.ExceptionLog.Source);					
							wLogStr.AppendLine("TRACE : " + log.ExceptionLog.StackTrace);					
						}					
						
						LogFile.WriteLine(wLogStr.ToString());
						LogFile.Flush ();
					}
					catch (Exception ex){
						LOG_THREAD_QUEUE.Enqueue(log);
						break;
					}
					Thread.Sleep(10);				
				}
				Thread.Sleep(1000);
			} //while (true)
		}

		#endregion ATM
		public void Log(string Message) {
			LogInfo wLog = new LogInfo();
			wLog.LogTime = DateTime.Now;
			wLog.Message = Message;
			wLog.Level = 0;

			LOG_THREAD_QUEUE.Enqueue(wLog);
		}

		public void Log(string Message, int Level) {
			LogInfo wLog = new LogInfo();
			wLog.LogTime = DateTime.Now;
			wLog.Message = Message;
			wLog.Level = Level;

			LOG_THREAD_QUEUE.Enqueue(wLog);
		}

		public void Log(Exception ex) {
			LogInfo wLog = new LogInfo();
			wLog.LogTime = DateTime.Now;
			wLog.ExceptionLog = ex;
			// Level 2 marks exception entries; plain Log uses 0.
			wLog.Level = 2; // Exception

			LOG_THREAD_QUEUE.Enqueue(wLog);
		}
	}
}
