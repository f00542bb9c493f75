/*
 * Gives the pages one place to record exceptions, SQL failures and user actions. Each public
 * method builds a text and hands it to write with a caller. write tags the line with a timestamp
 * and the caller, and appends it while holding one shared lock. Any failure inside write is
 * swallowed, so logging cannot break the request that called it.
 */
using System;
using System.IO;
using System.Web;

namespace sybevan
{
    // Appends one dated line per call to log/app.log under the web root.
    public static class clsLogWriter
    {
        /// <summary>
        /// Requests run on several threads, and the lock keeps two appends from interleaving in the
        /// one file.
        /// </summary>
        private static readonly object objLock = new object();

        /// <summary>
        /// ex must not be null, since its ToString runs before write's try block; that text
        /// includes the stack trace.
        /// </summary>
        public static void writeEx(Exception ex, object objCaller)
        {
            write(objCaller, ex.ToString());
        }

        public static void writeExMsg(string strMsg, object objCaller)
        {
            write(objCaller, strMsg);
        }

        public static void writeSQLEx(string strSQL, Exception ex, object objCaller)
        {
            // Only the message is kept here, with no stack trace, followed by the SQL that failed.
            write(objCaller, ex.Message + " SQL: " + strSQL);
        }

        public static void LogEvent(string strForm, string strUser, string strAction)
        {
            write(strForm, "User: " + strUser + " Action: " + strAction);
        }

        private static void write(object objCaller, string strText)
        {
            try
            {
                // A string caller is used as the tag as it is, null gives an empty tag, and any
                // other object gives its runtime type's full name.
                string strCaller = objCaller is string ? (string)objCaller : objCaller == null ? "" : objCaller.GetType().FullName;
                // AppDomainAppPath is null outside an ASP.NET host, so the folder falls back to
                // the process's base directory.
                string strDir = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "log");
                lock (objLock)
                {
                    Directory.CreateDirectory(strDir);
                    File.AppendAllText(Path.Combine(strDir, "app.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + strCaller + "] " + strText + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
