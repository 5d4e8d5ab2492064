/*
 * Writes one line per assembly install or removal to a plain-text log file picked by a framework
 * code, and deletes that file on request. LogMessageInstall and LogMessageRemove set the shared
 * fileName and message fields, then call LogWriter, which reads both fields and appends the line.
 * DeleteLogFile rebuilds the same file name to remove a log. Every public method catches its own
 * exceptions, writes the error to the console and to AssemblyManager.log in the working directory,
 * and sets Application.IsException to true instead of rethrowing.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace AssemblyManagerConsole
{    /// <summary>
    /// Implements the methods which is responsible for logging the Assembly and Its Assembly Status individually in a individual framework Extension with text.
    /// </summary>
    public class LogManager
    {
        #region Fields

        /// <summary>
        /// Log File Name
        /// </summary>
        string fileName = "Syncfusion.AssemblyManager";

        /// <summary>
        /// Input Message
        /// </summary>
        string message;
       
        /// <summary>
        /// Input File Content
        /// </summary>
        string fileContent;

        /// <summary>
        /// Log Writer
        /// </summary>
        StreamWriter sw;

        /// <summary>
        /// Log Reader
        /// </summary>
        StreamReader sr;

        #endregion

        #region Methods

        /// <summary>
        /// Log Message
        /// </summary>
        /// <param name="messageType">Message Type</param>
        /// <param name="assemblyName">AssemblyName</param>
        /// <param name="framework">AssemblyFramework</param>
        /// <param name="action">AssemblyAction</param>
        /// <param name="status">AssemblyStatus</param>
        public void LogMessageInstall(string messageType, string assemblyName, string framework, string action, string status)
        {
            // fileName is a field shared by every method, so it is reset to the base name first;
            // without this, a second call would stack suffixes such as ".40.txt.40.txt".
            try
            {
                /// Appending Framework for LogFile Name
                /// 20 - .Net Framework 2.0
                /// 35 - .Net Framework 35
                /// 40 - .Net Framework 40
                /// 45 - .Net Framework 45
                fileName = "Syncfusion.AssemblyManager";
                // The checks are independent ifs, but at most one can match a single code. Any
                // code other than these four leaves fileName as the bare base name, with no ".txt"
                // extension.
                if (framework == "20")
                {
                    fileName = fileName + ".20.txt";
                }
                if (framework == "35")
                {
                    fileName = fileName + ".35.txt";
                }
                if (framework == "40")
                {
                    fileName = fileName + ".40.txt";
                }
                if (framework == "45")
                {
                    fileName = fileName + ".45.txt";
                }
                /// Appending Log
                message = String.Format("{0}: Assembly : {1} Framework : {2} Action: {3} Status: {4}", messageType, assemblyName, framework, action, status);
                // For example, ("Info", "Foo.Grid", "40", "Install", "Success") sets fileName to
                // the base name plus ".40.txt" and message to "Info: Assembly : Foo.Grid Framework
                // : 40 Action: Install Status: Success" before LogWriter appends it.
                LogWriter();
            }
            catch(Exception e)
            {
                // The error log gets a timestamp, the exception message and a row of 65 asterisks.
                // Appends to an existing file begin with blank lines, so entries stay apart, while
                // the first entry starts at the top.
                Console.WriteLine(e.ToString());
                if (File.Exists("AssemblyManager.log"))
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));

                else
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));
                // The failure is only recorded in this flag and the log. Nothing is thrown to the
                // caller, so callers must check Application.IsException to notice it.
                Application.IsException = true; 
            }
        }


        /// <summary>
        /// Log Removal Message
        /// </summary>
        /// <param name="messageType">Message Type</param>
        /// <param name="assemblyName">AssemblyName</param>
        /// <param name="framework">AssemblyFramework</param>
        /// <param name="action">AssemblyAction</param>
        /// <param name="status">AssemblyStatus</param>
        public void LogMessageRemove(string messageType, string assemblyName, string framework, string action, string status)
        {
            try
            {
                /// Appending Framework for LogFile Name
                /// 20 - .Net Framework 2.0
                /// 35 - .Net Framework 35
                /// 40 - .Net Framework 40
                /// 45 - .Net Framework 45
                fileName = "Syncfusion.AssemblyManager";
                if (framework == "20")
                {
                    fileName += ".20.txt";
                }
                if (framework == "35")
                {
                    fileName += ".35.txt";
                }
                if (framework == "40")
                {
                    fileName += ".40.txt";
                }
                if (framework == "45")
                {
                    fileName += ".45.txt";
                }
                // Removal accepts the extra combined code "4045", which gets its own ".4045.txt"
                // file. LogMessageInstall and DeleteLogFile do not recognise that code and fall
                // back to the bare base name.
                if (framework == "4045")
                {
                    fileName += ".4045.txt";
                }
                /// Appending Log
                message = String.Format("{0}: Assembly : {1} Framework : {2} Action: {3} Status: {4}", messageType, assemblyName, framework, action, status);
                // As with install, the line goes to whichever file fileName now names, so this
                // call must follow the name selection above.
                LogWriter();
            }
            catch(Exception e)
            {
                Console.WriteLine(e.ToString());
                if (File.Exists("AssemblyManager.log"))
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));

                else
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));
                Application.IsException = true; 
            }
            
        }

        /// <summary>
        /// Final Log File Writer
        /// </summary>
        public void LogWriter()
        {
            // LogWriter depends on message and fileName having been set by a LogMessage method. If
            // it is called first, message is null, ToLower throws, and the shared error path runs.
            try
            {
                // The check lowercases the whole formatted line, so any entry whose assembly name,
                // type, action or status contains "microsoft" in any letter case is silently not
                // logged.
                if(!message.ToLower().Contains("microsoft"))
                {
                    if(!fileName.ToLower().Contains("wp7") || !fileName.ToLower().Contains("wp8"))
                    {
                      // Each entry opens the file, writes one line and closes it again, so no
                      // handle stays open between calls and sw is already closed afterwards.
                      if (File.Exists(fileName))
                      {
                          sw = File.AppendText(fileName);
                          sw.WriteLine(message);
                          sw.Close();
                      }
                      else
                      {
                          sw = File.CreateText(fileName);
                          sw.WriteLine(message);
                          sw.Close();
                      }
                   }
                }
              
            }
            catch(Exception e)
            {
                Console.WriteLine(e.ToString());
                if (File.Exists("AssemblyManager.log"))
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));

                else
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));
                Application.IsException = true; 
            }
        }

        /// <summary>
        /// Close File Writer
        /// </summary>
        public void Close()
        {
            try
            {
                // sw is only assigned inside LogWriter. If no line has been written yet, sw is
                // null, and the resulting exception goes through the same error logging and flag.
                sw.Close();
            }
            catch(Exception e)
            {
                Console.WriteLine(e.ToString());
                if (File.Exists("AssemblyManager.log"))
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));

                else
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));
                Application.IsException = true; 
            }
        }

        /// <summary>
        /// Close File Reader
        /// </summary>
        public void ReaderClose()
        {
        }

        /// <summary>
        /// Delete File
        /// </summary>
        /// <param name="framework"></param>
        public void DeleteLogFile(string framework)
        {
            try
            {
                // The log name is rebuilt the same way as for install, so it must stay in step
                // with the suffixes used there for the right file to be deleted.
                fileName = "Syncfusion.AssemblyManager";
                if (framework == "20")
                {
                    fileName += ".20.txt";
                }
                if (framework == "35")
                {
                    fileName += ".35.txt";
                }
                if (framework == "40")
                {
                    fileName += ".40.txt";
                }
                if (framework == "45")
                {
                    fileName += ".45.txt";
                }
                // A missing file is not an error; the method simply does nothing.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e.ToString());
                if (File.Exists("AssemblyManager.log"))
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));

                else
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));
                Application.IsException = true; 
            }
        }
        #endregion
    }
}
